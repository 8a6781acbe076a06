using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.AddEditFormController
{
    public class WebsiteAddEditFormController : IAddEditFormController
    {
        #region Fields

        private const string MODULENAME = "WebsiteAddEditFormController.cs";

        public string delimStr = ",";

        #endregion  //Fields

        #region Constructor

        public WebsiteAddEditFormController(int currentid, Form mdiparent,
            easyModule currentmodule)
        {

            mdiParent = mdiparent;
            currentModule = currentmodule;
            // The module id is taken before loading, because every loader filters its links by
            // module as well as by item id.
            currentModuleID = currentmodule.currentModuleID;
            currentMode = Mode.Add;
            currentID = currentid;

            //if the currentID is 0 then the mode is add
            if (currentID == 0)
            {
                currentMode = Mode.Add;
            }
            else
            {
                // The website row is loaded before the category and keyword links; on edit the mode
                // is set to Edit even if no row was found.
                LoadWebsiteData(currentID);
                LoadCategoryItemData(currentID);
                LoadKeywordData(currentID);
                currentMode = Mode.Edit;
            }
        }
        #endregion  //Constructor

        #region Methods

        #region data related methods

        #region Loaders

        public override void LoadWebsiteCategoryItemsListBox(CheckedListBox checkedListBoxWebsiteCategoryItems)
        {

            // clear the listbox
            ClearListBox(checkedListBoxWebsiteCategoryItems);

            // The category is looked up as "WEBSITES" here and "Websites" for keywords; both must
            // resolve to the same category if the lookup is case-sensitive.
            int categoryid = GetCategoryID("WEBSITES");
            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems myCategoryItems = new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems();  

            //dataview vars
            string filtercondition;
            string filtertable;
            string filtertablefield;
            DataView datagridviewfilter;

            //filter by category
            filtercondition = "Convert(" + myCategoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " +
                categoryid + " and Convert(" + myCategoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

            // load all the category items
            if (categoryItemsDataTable == null || categoryItemsDataTable.Columns.Count == 0)
            {
                categoryItemsDataTable = myCategoryItems.LoadByCategory(categoryid);
            }

            
            filtertable = myCategoryItems.TABLE_NAME;
            filtertablefield = myCategoryItems.FIELD_CATEGORYITEMNAME;


            // The view sorts by item name and shows only current rows, so rows deleted in the
            // table but not yet accepted are left out.
            datagridviewfilter = new DataView(categoryItemsDataTable, filtercondition, filtertablefield, DataViewRowState.CurrentRows);


            LoadListBox(checkedListBoxWebsiteCategoryItems, datagridviewfilter, filtercondition, myCategoryItems.FIELD_CATEGORYITEMNAME);

            // Checks run after the list is filled, because matching needs the items to be present.
            SetCategoryItemsData(checkedListBoxWebsiteCategoryItems);

        }



        /// <summary>Sets the categoryitems data.</summary>
        public override void SetCategoryItemsData(CheckedListBox checkedListBoxWebsiteCategoryItems)
        {

            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems myCategoryItems = new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.CategoryItems();
            ModuleItemCategoryItems mymoduleItemCategoryItems = new ModuleItemCategoryItems();
            //get the moduleitems related to this moduleitem
            moduleItemCategoryItemsDataTable = mymoduleItemCategoryItems.LoadByModuleItem(currentModuleID, currentID);



            if (moduleItemCategoryItemsDataTable != null)
            {
                foreach (DataRow mymoduleitemcategoryitemrow in moduleItemCategoryItemsDataTable.Rows)
                {
                    int categoryitemid;
                    DataRow currentcategoryitem;
                    string currentcategoryname;
                    categoryitemid = System.Convert.ToInt32(mymoduleitemcategoryitemrow[mymoduleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());

                    //find the category item name
                    currentcategoryitem = myCategoryItems.Find(categoryItemsDataTable, categoryitemid);
                    // Find can return null when a linked category item is missing from
                    // categoryItemsDataTable (deleted, another category, or the table never
                    // loaded), and indexing it would then throw.
                    currentcategoryname = currentcategoryitem[myCategoryItems.FIELD_CATEGORYITEMNAME].ToString();

                    //set the correct listbox item to checked
                    if (checkedListBoxWebsiteCategoryItems != null)
                    {
                        for (int i = 0; i < checkedListBoxWebsiteCategoryItems.Items.Count; i++)
                        {
                            // Items are matched by their display text, so two items with the same
                            // name check only the first one.
                            if (checkedListBoxWebsiteCategoryItems.Items[i].ToString() == currentcategoryname)
                            {
                                checkedListBoxWebsiteCategoryItems.SetItemChecked(i, true);
                                break;
                            }
                        }
                    }
                }
            }
            myCategoryItems = null;
            mymoduleItemCategoryItems = null;
        }



        /// <summary>Loads the website Keywords list box.</summary>
        /// <param name="checkedListBoxWebsiteKeywords">The website Keywords checked list box.</param>
        public override void LoadWebsiteKeywordsListBox(CheckedListBox checkedListBoxWebsiteKeywords)
        {
            // clear the listbox
            ClearListBox(checkedListBoxWebsiteKeywords);


            //note: You should be converting the values in the filter to types for performance and to avoid errors as a result of conversions. For example, if YourField contains number-type data, an attempt to filter for a string value may cause an error. To avoid this problem, convert the column values and type the filterexpression values in the function. Functions can be used to test for whether the values will convert to the correct types, for instance Convert(YourField, 'System.Int32') = 10 or Convert(YourField, 'System.DateTime') = #1/31/2003#, which will test for whether the value can be converted to the type given in the second operand, and for evaluations that use subfields of a DataRow, such as Child(ChildName).YourField = 'TestName'. 

            // Websites (websites categorytype)
            int categoryid = GetCategoryID("Websites");
            Keywords myKeywords = new Keywords();
            string filtercondition = "Convert(" + myKeywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";


            // Keywords are loaded once per controller; later calls reuse the cached table.
            if (keywordsDataTable == null)
            {
                keywordsDataTable = myKeywords.LoadByModule(currentModuleID);
            }

            string filtertable = myKeywords.TABLE_NAME;
            string filtertablefield = myKeywords.FIELD_KEYWORDNAME;

            DataView datagridviewfilter = new DataView(keywordsDataTable, filtercondition, filtertablefield, DataViewRowState.CurrentRows);


            LoadKeywordListBox(checkedListBoxWebsiteKeywords);

            // The keyword links are read again before checking, so the checks follow the stored
            // links rather than the links from construction time.
            LoadKeywordData(currentID);
            SetKeywordsData(checkedListBoxWebsiteKeywords);

        }







        /// <summary>Sets the Keywords data.</summary>
        public override void SetKeywordsData(CheckedListBox checkedListBoxWebsiteKeywords)
        {

            QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Keywords myKeywords = new QuanoLix.easySuite.easyModules.easyWebsites.SystemUserDAO.Keywords();
            ModuleItemKeywords myModuleItemKeywords = new ModuleItemKeywords();
            //get the moduleitems related to this moduleitem
            moduleItemKeywordsDataTable = myModuleItemKeywords.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemKeywordsDataTable != null)
            {
                foreach (DataRow mymoduleitemKeywordrow in moduleItemKeywordsDataTable.Rows)
                {
                    int Keywordid;
                    DataRow currentKeyword;
                    string currentKeywordname;
                    Keywordid = System.Convert.ToInt32(mymoduleitemKeywordrow[myModuleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());

                    //find the Keyword name
                    currentKeyword = myKeywords.Find(keywordsDataTable, Keywordid);
                    // Same rule as for category items: a link to a keyword not in
                    // keywordsDataTable gives a null row here.
                    currentKeywordname = currentKeyword[myKeywords.FIELD_KEYWORDNAME].ToString();

                    //set the correct listbox item to checked
                    if (checkedListBoxWebsiteKeywords != null)
                    {
                        for (int i = 0; i < checkedListBoxWebsiteKeywords.Items.Count; i++)
                        {
                            if (checkedListBoxWebsiteKeywords.Items[i].ToString() == currentKeywordname)
                            {
                                checkedListBoxWebsiteKeywords.SetItemChecked(i, true);
                                break;
                            }
                        }
                    }
                }
            }
            myKeywords = null;
            myModuleItemKeywords = null;
        }







        /// <summary>Loads the website data.</summary>
        /// <param name="id">The website ID.</param>
        /// <returns>true when the load has been done.</returns>
        public override bool LoadWebsiteData(int id)
        {
            bool ret = false;

            Websites myWebsites = new Websites();
            DataTable myDataTable = myWebsites.Load(id);

            if (myDataTable != null && myDataTable.Rows.Count > 0)
            {
                // Only the first row is kept; when no row is found currentDataRow keeps its
                // earlier value.
                currentDataRow = myDataTable.Rows[0];
                currentMode = Mode.Edit;
            }
            myWebsites = null;
            // The result is always true, even when no website row was found.
            ret = true;
            return ret;
        }


        /// <summary>Loads the categoryitems data.</summary>
        /// <param name="id">The website moduleitemid.</param>
        /// <returns>true when the load has been done.</returns>
        public override bool LoadCategoryItemData(int id)
        {
            bool ret = false;

            ModuleItemCategoryItems mymodulecategoryitems = new ModuleItemCategoryItems();
            DataTable myDataTable = mymodulecategoryitems.LoadByModuleItem(currentModuleID, id);

            if (myDataTable != null)
            {
                // The array is rebuilt on every load so it holds exactly the rows of this item;
                // when the table is null the earlier array stays.
                currentCategoryItemsDataRows = new DataRow[myDataTable.Rows.Count];
                int i = 0;
                foreach (DataRow mycategoryitemdatarow in myDataTable.Rows)
                {
                    currentCategoryItemsDataRows[i] = mycategoryitemdatarow;
                    i++;
                }
            }
            mymodulecategoryitems = null;
            ret = true;

            return ret;
        }



        /// <summary>Loads the website Keywords.</summary>
        /// <param name="id">The website moduleitemid.</param>
        /// <returns>true when the load has been done.</returns>
        public override bool LoadKeywordData(int id)
        {
            bool ret = false;

            ModuleItemKeywords mymoduleItemKeywords = new ModuleItemKeywords();
            DataTable myDataTable = mymoduleItemKeywords.LoadByModuleItem(currentModuleID, id);

            if (myDataTable != null)
            {
                // Rebuilt per load like the category rows; an empty table gives an empty array.
                currentKeywordsDataRows = new DataRow[myDataTable.Rows.Count];
                int i = 0;
                foreach (DataRow myKeywordsdatarow in myDataTable.Rows)
                {
                    currentKeywordsDataRows[i] = myKeywordsdatarow;
                    i++;
                }
            }
            mymoduleItemKeywords = null;
            ret = true;

            return ret;
        }

        #endregion Loaders

        #region Savers




        /// <summary>
        /// Saves the website: adds it when it has no id yet, else changes it, then saves its links
        /// to the checked categories and keywords.
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="url">web address</param>
        /// <param name="ratingName">rating name</param>
        /// <param name="imageFileName">picture file name</param>
        /// <param name="embeddedImage">embedded image</param>
        /// <param name="description">Description</param>
        /// <param name="categoryItemsCheckedListBox">Category Items</param>
        /// <param name="keywordCheckedListBox">Keywords</param>
        /// <param name="comboBoxWebsiteRating">selected rating</param>
        /// <returns></returns>
        public override bool Save(string name, 
            string url,
            string ratingName,
            string imageFileName,
            string embeddedImage,
            string description,
            CheckedListBox categoryItemsCheckedListBox,
            CheckedListBox keywordCheckedListBox,
            ComboBox comboBoxWebsiteRating)
        {

            bool ret = false;


            Websites myWebsites = new Websites();
            DataTable currentTable;

            int ratingid = GetRatingID(ratingName);

            // The rating picked in the combo box wins over the name passed in.
            if (comboBoxWebsiteRating != null)
            {
                if (comboBoxWebsiteRating.SelectedItem != null)
                {
                    ratingName = comboBoxWebsiteRating.SelectedItem.ToString();
                    ratingid = GetRatingID(ratingName);
                }
            }

            //load or add a new record
            if (currentID == 0)
            {
                //add

                //load the top 1, which gives the table's columns and its highest id
                currentTable = myWebsites.LoadTop(1);

                ret = myWebsites.Add(currentTable, name, url, ratingid, imageFileName, embeddedImage, description);
            }
            else
            {
                //load
                currentTable = myWebsites.Load(currentID);
                //change
                ret = myWebsites.Change(currentTable, currentID, name, url, ratingid, imageFileName, embeddedImage, description);

            }

            //save
            if (ret == true)
            {
                // Only a successful Add or Change is written to the database.
                ret = myWebsites.Save();

            }


            if (ret == true)
            {

                DataRow websiteRow;
                // A new website's id, which the link tables need, is read from the row Add appended
                // (a website of the same name, also a deleted one, may come first by name); an
                // edited website is found again by name in its own table.
                websiteRow = (currentID == 0) ? currentTable.Rows[currentTable.Rows.Count - 1] : myWebsites.Find(name);
                if (websiteRow != null)
                {
                    // The id goes through ToString and Convert.ToInt32, so a DBNull or non-numeric
                    // id throws here instead of being skipped.
                    currentID = System.Convert.ToInt32(websiteRow[myWebsites.FIELD_WEBSITEID].ToString());
                }

                //create moduleitem category items table
                ret = SaveModuleItemCategoryItems("Websites", categoryItemsCheckedListBox);

                // Keywords are saved only when the category links succeeded, so a false return may
                // leave the website saved without its keyword links.
                if (ret == true)
                {
                    //create moduleitem keywords table
                    ret = SaveModuleItemKeywords(keywordCheckedListBox);

                }
            }

            myWebsites = null;
            
            return ret;


        }


        #region Logic

        /// <summary>
        /// Gets the delete message.
        /// </summary>
        /// <param name="websiteName">website name</param>
        /// <returns></returns>
        public override string GetDeleteMessage(string websiteName)
        {
            // The name is inserted as given, so an empty name leaves a double space in the
            // message.
            return "Are you sure you want to delete the " + websiteName + " website?";
        }

        #endregion logic

        #endregion


        #endregion

        #endregion Methods

    }
}
