using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditFormController
{
    public class FabricAddEditFormController : IAddEditFormController
    {

        #region Global Variables
        private const string MODULENAME = "FabricAddEditFormController.cs";
        public string delimStr = ",";
        #endregion

        #region Standard Methods
        /// <summary>
        /// A currentid of 0 means add mode; any other value is treated as an existing fabric and
        /// its record, category links and keyword links are loaded before the mode is set to Edit.
        /// </summary>
        public FabricAddEditFormController(int currentid, Form mdiparent, easyModule currentmodule)
            : base()
        {
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentModuleID = currentmodule.currentModuleID;
            currentMode = IAddEditFormController.Mode.Add;
            currentID = currentid;

            if (currentID == 0)
            {
                //when currentID is 0 we're in the add mode
                currentMode = IAddEditFormController.Mode.Add;
            }
            else
            {
                //when currentID is having a valid ID we're in the edit mode
                LoadFabricData(currentID);
                // The category and keyword links are read into arrays here so the form can show
                // the fabric's current selections before the list boxes are filled.
                LoadCategoryItemData(currentID);
                LoadKeywordData(currentID);
                currentMode = IAddEditFormController.Mode.Edit;
            }
        }
        #endregion

        #region LoadData
        /// <summary>
        /// This loads a fabric category items list box from the database. 
        /// </summary>
        /// <param name="checkedListBoxFabricCategoryItems"></param>
        public override void LoadFabricCategoryItemsListBox(CheckedListBox checkedListBoxFabricCategoryItems)
        {
            ClearListBox(checkedListBoxFabricCategoryItems);

            // The category items table is cached and shared by the fabric, colour-family and
            // pre-cut loaders. The filter keeps only rows of this category that are not marked
            // deleted.
            int categoryID = GetCategoryID("FABRICS");
            CategoryItems categoryItems = new CategoryItems();
            // Both columns pass through Convert so the comparison is numeric and boolean whatever
            // type the cached table stores them as. With a categoryID of 5 the expression reads
            // "Convert(col, 'System.Int32') = 5 and Convert(col, 'System.Boolean') = false".
            string filter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " " +
                "and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

            // The table is loaded only on first use. Later calls reuse it, so items added to the
            // store after that are not seen until the controller is rebuilt.
            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }

            string table = categoryItems.TABLE_NAME;
            string sort = categoryItems.FIELD_CATEGORYITEMNAME;

            DataView categoryItemsDataView = new DataView(categoryItemsDataTable, filter, sort, DataViewRowState.CurrentRows);

            LoadListBox(checkedListBoxFabricCategoryItems, categoryItemsDataView, filter, categoryItems.FIELD_CATEGORYITEMNAME);

            SetCategoryItemsData();

        }

        /// <summary>
        /// This function is used to check the checkedListBoxFabricCategoryItems based on the 
        /// category items stored for the current fabric in the database.
        /// </summary>
        /// <param name="checkedListBoxFabricCategoryItems"></param>
        public override void SetCategoryItemsData(CheckedListBox checkedListBoxFabricCategoryItems)
        {
            CategoryItems categoryItems = new CategoryItems();
            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();

            // The links are read fresh from the store on every call and replace the field, so they
            // reflect the last save.
            moduleItemCategoryItemsDataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemCategoryItemsDataTable != null)
            {
                foreach (DataRow rowMICI in moduleItemCategoryItemsDataTable.Rows)
                {
                    int categoryItemID = Convert.ToInt32(rowMICI[moduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());

                    // The link stores only an ID. The display name comes from the cached category
                    // items table, because the list box holds names and not IDs.
                    DataRow categoryItemDataRow = categoryItems.Find(categoryItemsDataTable, categoryItemID);
                    string categoryItemName = categoryItemDataRow[categoryItems.FIELD_CATEGORYITEMNAME].ToString();

                    if (checkedListBoxFabricCategoryItems != null)
                    {
                        for (int j = 0; j < checkedListBoxFabricCategoryItems.Items.Count; j++)
                        {
                            // Items are matched by their display text. Only the first item with
                            // that name is checked.
                            if (checkedListBoxFabricCategoryItems.Items[j].ToString() == categoryItemName)
                            {
                                checkedListBoxFabricCategoryItems.SetItemChecked(j, true);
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
        /// This loads a fabric keyword list box from the database. 
        /// </summary>
        /// <param name="checkedListBoxFabricKeywords"></param>
        public override void LoadFabricKeywordsListBox(CheckedListBox checkedListBoxFabricKeywords)
        {
            ClearListBox(checkedListBoxFabricKeywords);

            int categoryID = GetCategoryID("Fabrics");
            Keywords keywords = new Keywords();
            string filter = "Convert(" + keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";

            // Keywords are loaded only for this module and only once per controller.
            if (keywordsDataTable == null)
            {
                keywordsDataTable = keywords.LoadByModule(currentModuleID);
            }

            string table = keywords.TABLE_NAME;
            string sort = keywords.FIELD_KEYWORDNAME;

            DataView keywordsDataView = new DataView(keywordsDataTable, filter, sort, DataViewRowState.CurrentRows);
            
            LoadKeywordListBox(checkedListBoxFabricKeywords);

            // The keyword links are reloaded just before checking, so currentKeywordsDataRows
            // matches what SetKeywordsData applies.
            LoadKeywordData(currentID);

            SetKeywordsData(checkedListBoxFabricKeywords);

        }

        /// <summary>
        /// This function is used to check the checkedListBoxFabricKeywords based on the 
        /// keywords stored for the current fabric in the database.
        /// </summary>
        /// <param name="checkedListBoxFabricKeywords"></param>
        public override void SetKeywordsData(CheckedListBox checkedListBoxFabricKeywords)
        {
            Keywords keywords = new Keywords();
            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();

            moduleItemKeywordsDataTable = moduleItemKeywords.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemKeywordsDataTable != null)
            {
                foreach (DataRow rowMIC in moduleItemKeywordsDataTable.Rows)
                {
                    int keywordID = Convert.ToInt32(rowMIC[moduleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());

                    // The keyword name is looked up by ID in the cached keyword table to match the
                    // text shown in the list box.
                    DataRow keywordDataRow = keywords.Find(keywordsDataTable, keywordID);
                    string keywordName = keywordDataRow[keywords.FIELD_KEYWORDNAME].ToString();

                    if (checkedListBoxFabricKeywords != null)
                    {
                        for (int j = 0; j < checkedListBoxFabricKeywords.Items.Count; j++)
                        {
                            // As with category items, matching is by text and stops at the first
                            // hit.
                            if (checkedListBoxFabricKeywords.Items[j].ToString() == keywordName)
                            {
                                checkedListBoxFabricKeywords.SetItemChecked(j, true);
                                break;
                            }
                        }
                    }
                }
            }

            keywords = null;
            moduleItemKeywords = null;
        }
        
        /// <summary>
        /// This loads a combo box with Manufacturers from the database. 
        /// </summary>
        /// <param name="comboBox"></param>
        /// <returns></returns>
        public override ComboBox LoadManufacturersComboBox(ComboBox comboBox)
        {
            ClearComboBox(comboBox);

            Manufacturers manufacturers = new Manufacturers();
            // Manufacturers are not cached; each call reads them again for the current module.
            DataTable dataTable = manufacturers.LoadByModule(currentModuleID);
            string filter = "Convert(" + manufacturers.FIELD_MANUFACTURERISDELETED + ", 'System.Boolean') = false";
            string table = manufacturers.TABLE_NAME;
            string sort = manufacturers.FIELD_MANUFACTURERNAME;

            DataView dataView = new DataView(dataTable, filter, sort, DataViewRowState.CurrentRows);

            LoadComboBox(comboBox, dataView, manufacturers.FIELD_MANUFACTURERNAME);

            return comboBox;
        }

        /// <summary>
        /// This loads a combo box with Lines from the database. 
        /// </summary>
        /// <param name="comboBox"></param>
        /// <returns></returns>
        public override ComboBox LoadLinesComboBox(ComboBox comboBox, int manufacturerID)
        {
            ClearComboBox(comboBox);

            Lines lines = new Lines();

            // All lines are loaded once and cached. Each call narrows them by manufacturer, so
            // changing the manufacturer refilters without another read.
            if (linesDataTable == null)
            {
                linesDataTable = lines.Load();
            }

            // With a manufacturerID of 3 only lines of manufacturer 3 that are not deleted remain.
            // An ID of 0 normally yields an empty list.
            string filter = "Convert(" + lines.FIELD_LINEMANUFACTURERID + ", 'System.Int32') = " + manufacturerID + " " +
                "AND Convert(" + lines.FIELD_LINEISDELETED + ", 'System.Boolean') = false";
            string table = lines.TABLE_NAME;
            string sort = lines.FIELD_LINENAME;

            DataView dataView = new DataView(linesDataTable, filter, sort, DataViewRowState.CurrentRows);

            LoadComboBox(comboBox, dataView, lines.FIELD_LINENAME);

            return comboBox;
        }

        /// <summary>
        /// This loads a combo box with color families from the database. 
        /// </summary>
        /// <param name="comboBox"></param>
        /// <returns></returns>
        public override ComboBox LoadColorFamiliesComboBox(ComboBox comboBox)
        {
            ClearComboBox(comboBox);

            // This uses the same cached category items table as the fabric list, filtered to the
            // colour-family category.
            int categoryID = GetCategoryID("COLORFAMILY");
            CategoryItems categoryItems = new CategoryItems();
            string filter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " " +
                "and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }

            string table = categoryItems.TABLE_NAME;
            string sort = categoryItems.FIELD_CATEGORYITEMNAME;

            DataView dataView = new DataView(categoryItemsDataTable, filter, sort, DataViewRowState.CurrentRows);

            LoadComboBox(comboBox, dataView, categoryItems.FIELD_CATEGORYITEMNAME);

            SetCategoryItemsData();
            
            return comboBox;
        }

        /// <summary>
        /// This loads a combo box with pre-cut dimensions from the database. 
        /// </summary>
        /// <param name="comboBox"></param>
        /// <returns></returns>
        public override ComboBox LoadPreCutsComboBox(ComboBox comboBox)
        {
            ClearComboBox(comboBox);

            // This uses the same cached category items table, filtered to the pre-cut category.
            int categoryID = GetCategoryID("PRECUTS");
            CategoryItems categoryItems = new CategoryItems();
            string filter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + categoryID + " " +
                "and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

            if (categoryItemsDataTable == null)
            {
                categoryItemsDataTable = categoryItems.Load();
            }

            string table = categoryItems.TABLE_NAME;
            string sort = categoryItems.FIELD_CATEGORYITEMNAME;

            DataView dataView = new DataView(categoryItemsDataTable, filter, sort, DataViewRowState.CurrentRows);

            LoadComboBox(comboBox, dataView, categoryItems.FIELD_CATEGORYITEMNAME);

            SetCategoryItemsData();
            
            return comboBox;
        }

        /// <summary>
        /// This loads the fabric info data from the database.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override bool LoadFabricData(int id)
        {
            bool success = false;

            Fabrics fabrics = new Fabrics();
            // If no row comes back, currentDataRow and currentMode stay as they were. The method
            // still returns true, so callers must check currentDataRow to tell whether a record
            // was found.
            DataTable dataTable = fabrics.Load(id);

            if (dataTable != null)
            {
                if (dataTable.Rows.Count > 0)
                {
                    //this is the current data row for editing
                    currentDataRow = dataTable.Rows[0];
                    currentMode = IAddEditFormController.Mode.Edit;
                }
            }

            fabrics = null;

            success = true;
            return success;
        }

        /// <summary>
        /// This loads the related category items for this fabric.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override bool LoadCategoryItemData(int id)
        {
            bool success = false;

            ModuleItemCategoryItems moduleItemCategoryItems = new ModuleItemCategoryItems();
            DataTable dataTable = moduleItemCategoryItems.LoadByModuleItem(currentModuleID, id);

            if (dataTable != null)
            {
                // The array is sized to the row count, so a fabric without links gets an empty
                // array. A null table leaves the previous array in place.
                currentCategoryItemsDataRows = new DataRow[dataTable.Rows.Count];
                int i = 0;
                //this is the current data row for editing
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    currentCategoryItemsDataRows[i] = dataRow;
                    i++;
                }
            }

            moduleItemCategoryItems = null;

            success = true;
            return success;
        }

        /// <summary>
        /// This loads the related keywords for this fabric.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override bool LoadKeywordData(int id)
        {
            bool success = false;

            ModuleItemKeywords moduleItemKeywords = new ModuleItemKeywords();
            DataTable dataTable = moduleItemKeywords.LoadByModuleItem(currentModuleID, id);

            if (dataTable != null)
            {
                // An empty keyword table gives an empty array. A null table leaves the previous
                // array unchanged.
                currentKeywordsDataRows = new DataRow[dataTable.Rows.Count];
                int i = 0;
                //this is the current data row for editing
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    currentKeywordsDataRows[i] = dataRow;
                    i++;
                }
            }

            moduleItemKeywords = null;
            
            success = true;
            return success;
        }

        #endregion       

        #region SaveData
        /// <summary>
        /// Each combo box with a selection overrides the matching name argument. With no combo or
        /// no selection the ID stays 0, and the name argument is left unused for that field.
        /// </summary>
        public override bool Save(string name, string url, string manufacturerName, string lineName, string colorFamilyName,
                                    string imageFileName, string embeddedImage, string ratingName, string description,
                                    ComboBox comboBoxFabricManufacturer, ComboBox comboBoxFabricLine,
                                    ComboBox comboBoxFabricColorFamily, CheckedListBox categoryItemsCheckedListBox,
                                    CheckedListBox keywordCheckedListBox, ComboBox comboBoxFabricRating)
        {
            bool success = false;

            Fabrics fabricsDAO = new Fabrics();
            ModuleItemCategoryItems moduleItemCategoryItemsDAO = new ModuleItemCategoryItems();
            CategoryItems categoryItemsDAO = new CategoryItems();

            //set the manufacturerID
            int manufacturerID = 0;
            if (comboBoxFabricManufacturer != null)
            {
                if (comboBoxFabricManufacturer.SelectedItem != null)
                {
                    manufacturerName = comboBoxFabricManufacturer.SelectedItem.ToString();
                    manufacturerID = GetManufacturerID(manufacturerName);
                }
            }

            //set the lineID
            int lineID = 0;
            if (comboBoxFabricLine != null)
            {
                if (comboBoxFabricLine.SelectedItem != null)
                {
                    lineName = comboBoxFabricLine.SelectedItem.ToString();
                    lineID = GetLineID(manufacturerID, lineName);
                }
            }

            //set the colorFamilyID
            int colorFamilyID = 0;
            if (comboBoxFabricColorFamily != null)
            {
                if (comboBoxFabricColorFamily.SelectedItem != null)
                {
                    colorFamilyName = comboBoxFabricColorFamily.SelectedItem.ToString();
                    colorFamilyID = GetColorFamilyID(colorFamilyName);
                }
            }

            //set the ratingID
            int ratingID = 0;
            if (comboBoxFabricRating != null)
            {
                if (comboBoxFabricRating.SelectedItem != null)
                {
                    ratingName = comboBoxFabricRating.SelectedItem.ToString();
                    ratingID = GetRatingID(ratingName);
                }
            }
            
            // Names are checked for duplicates only when adding. An edit may rename a fabric to a
            // name that is already in use.
            if (currentID == 0) 
            {
                //in this case the ID is zero and we are ready to ADD
                // The lookup runs against the fabrics of the name not deleted (a deleted one's name
                // may be given again). A match sets isDuplicate so the form can tell a duplicate
                // apart from other failures.
                DataRow[] liveRows = fabricsDAO.Load(name).Select("Convert(" + fabricsDAO.FIELD_FABRICISDELETED + ", 'System.Boolean') = false");
                DataTable allList = fabricsDAO.Load();

                if (liveRows.Length > 0)
                {
                    //this is a duplicate so settiong the flag to true
                    isDuplicate = true;
                    success = false;
                }
                else
                {
                    // The new row goes into the DAO's current table. It reaches the store only
                    // when Save runs below.
                    success = fabricsDAO.Add(fabricsDAO.currentDataTable, lineID, name, url, description, 
                        colorFamilyID, ratingID, imageFileName, embeddedImage);
                }

            }
            else
            {
                //with a valid fabric ID, we are in the EDIT mode
                DataTable allList = fabricsDAO.Load(currentID);
                // Change works on the table just loaded for currentID, so that load must stay
                // before this call.
                success = fabricsDAO.Change(currentID, lineID, name, url, description, 
                    colorFamilyID, ratingID, imageFileName, embeddedImage);
            }

            if (success)
            {
                // The store is written only after Add or Change succeeds. A duplicate or failed
                // change skips it.
                success = fabricsDAO.Save();
            }

            if (success)
            {
                //get the fabric's ID in order to save the ModuleItemKeywords
                DataRow dataRow = null;
                // A new fabric is the row Add appended: a deleted fabric of the same name may come
                // first by name.
                if (currentID == 0)
                {
                    //in this case the ID is zero and we are ready to ADD
                    dataRow = fabricsDAO.currentDataTable.Rows[fabricsDAO.currentDataTable.Rows.Count - 1];
                }
                else
                {
                    //with a valid fabric ID, we are in the EDIT mode
                    dataRow = fabricsDAO.Find(currentID);
                }

                if (dataRow != null)
                {
                    // currentID now holds the saved fabric's ID. The link saves below depend on
                    // it, and later saves from this controller run as edits.
                    currentID = Convert.ToInt32(dataRow[fabricsDAO.FIELD_FABRICID].ToString());
                }

                //save the category items
                success = SaveModuleItemCategoryItems("Fabrics", categoryItemsCheckedListBox);

                // Keywords are saved only if the category links saved, so a failure stops the
                // chain and is reported through the single return value.
                if (success)
                {
                    //save the keywords
                    success = SaveModuleItemKeywords(keywordCheckedListBox);
                }

            }


            fabricsDAO = null;
            
            return success;
        }
        
        #endregion       

        #region Reports
        public override string GetDeleteMessage(string fabricName)
        {
            // For "Autumn Leaf" this reads "Are you sure you want to delete the Autumn Leaf
            // fabric?".
            string message = "Are you sure you want to delete the " + fabricName + " fabric?";
            return message;
        }
        #endregion

    }

}
