using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;


namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditFormController
{
    public class EmbroideryDesignAddEditFormController : IAddEditFormController
    {
        #region Fields

        private const string MODULENAME = "EmbroideryDesignAddEditFormController.cs";

        public string delimStr = ",";

        #endregion  //Fields

        #region Constructor

        public EmbroideryDesignAddEditFormController(int currentid, Form mdiparent,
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
                // The design row is loaded before the category and keyword links; on edit the mode
                // is set to Edit even if no row was found.
                LoadEmbroideryDesignData(currentID);
                LoadCategoryItemData(currentID);
                LoadKeywordData(currentID);
                currentMode = Mode.Edit;
            }
        }
        #endregion  //Constructor

        #region Methods

        #region data related methods

        #region Loaders

        public override void LoadEmbroideryDesignCategoryItemsListBox(CheckedListBox checkedListBoxEmbroideryDesignCategoryItems)
        {

            // clear the listbox
            ClearListBox(checkedListBoxEmbroideryDesignCategoryItems);

            // The category is looked up as "DESIGNS" here and "Designs" for keywords; both must
            // resolve to the same category if the lookup is case-sensitive.
            int categoryid = GetCategoryID("DESIGNS");
            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems myCategoryItems = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems();  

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


            LoadListBox(checkedListBoxEmbroideryDesignCategoryItems, datagridviewfilter, filtercondition, myCategoryItems.FIELD_CATEGORYITEMNAME);

            // Checks run after the list is filled, because matching needs the items to be present.
            SetCategoryItemsData(checkedListBoxEmbroideryDesignCategoryItems);

        }



        /// <summary>Sets the categoryitems data.</summary>
        public override void SetCategoryItemsData(CheckedListBox checkedListBoxEmbroideryDesignCategoryItems)
        {

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems myCategoryItems = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems();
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
                    if (checkedListBoxEmbroideryDesignCategoryItems != null)
                    {
                        for (int i = 0; i < checkedListBoxEmbroideryDesignCategoryItems.Items.Count; i++)
                        {
                            // Items are matched by their display text, so two items with the same
                            // name check only the first one.
                            if (checkedListBoxEmbroideryDesignCategoryItems.Items[i].ToString() == currentcategoryname)
                            {
                                checkedListBoxEmbroideryDesignCategoryItems.SetItemChecked(i, true);
                                break;
                            }
                        }
                    }
                }
            }
            myCategoryItems = null;
            mymoduleItemCategoryItems = null;
        }



        /// <summary>Loads the embroideryDesign Keywords list box.</summary>
        /// <param name="checkedListBoxEmbroideryDesignKeywords">The embroideryDesign Keywords checked list box.</param>
        public override void LoadEmbroideryDesignKeywordsListBox(CheckedListBox checkedListBoxEmbroideryDesignKeywords)
        {
            // clear the listbox
            ClearListBox(checkedListBoxEmbroideryDesignKeywords);


            //note: You should be converting the values in the filter to types for performance and to avoid errors as a result of conversions. For example, if YourField contains number-type data, an attempt to filter for a string value may cause an error. To avoid this problem, convert the column values and type the filterexpression values in the function. Functions can be used to test for whether the values will convert to the correct types, for instance Convert(YourField, 'System.Int32') = 10 or Convert(YourField, 'System.DateTime') = #1/31/2003#, which will test for whether the value can be converted to the type given in the second operand, and for evaluations that use subfields of a DataRow, such as Child(ChildName).YourField = 'TestName'. 

            // Designs (designs categorytype)
            int categoryid = GetCategoryID("Designs");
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


            LoadKeywordListBox(checkedListBoxEmbroideryDesignKeywords);

            // The keyword links are read again before checking, so the checks follow the stored
            // links rather than the links from construction time.
            LoadKeywordData(currentID);
            SetKeywordsData(checkedListBoxEmbroideryDesignKeywords);

        }







        /// <summary>Sets the Keywords data.</summary>
        public override void SetKeywordsData(CheckedListBox checkedListBoxEmbroideryDesignKeywords)
        {

            QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Keywords myKeywords = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Keywords();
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
                    if (checkedListBoxEmbroideryDesignKeywords != null)
                    {
                        for (int i = 0; i < checkedListBoxEmbroideryDesignKeywords.Items.Count; i++)
                        {
                            if (checkedListBoxEmbroideryDesignKeywords.Items[i].ToString() == currentKeywordname)
                            {
                                checkedListBoxEmbroideryDesignKeywords.SetItemChecked(i, true);
                                break;
                            }
                        }
                    }
                }
            }
            myKeywords = null;
            myModuleItemKeywords = null;
        }







        /// <summary>Loads the embroideryDesign data.</summary>
        /// <param name="id">The embroideryDesign ID.</param>
        /// <returns>true when the load has been done.</returns>
        public override bool LoadEmbroideryDesignData(int id)
        {
            bool ret = false;

            Designs myDesigns = new Designs();
            DataTable myDataTable = myDesigns.Load(id);

            if (myDataTable != null && myDataTable.Rows.Count > 0)
            {
                // Only the first row is kept; when no row is found currentDataRow keeps its
                // earlier value.
                currentDataRow = myDataTable.Rows[0];
                currentMode = Mode.Edit;
            }
            myDesigns = null;
            // The result is always true, even when no design row was found.
            ret = true;
            return ret;
        }


        /// <summary>Loads the categoryitems data.</summary>
        /// <param name="id">The embroideryDesign moduleitemid.</param>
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



        /// <summary>Loads the embroideryDesign Keywords.</summary>
        /// <param name="id">The embroideryDesign moduleitemid.</param>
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
        /// Saves the embroidery design.
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="filelocation">file location</param>
        /// <param name="stitchCount">stitch count</param>
        /// <param name="designSize_Width">design width</param>
        /// <param name="designSize_Height">design height</param>
        /// <param name="designSize_Measurement">design size measurement</param>
        /// <param name="designedBy">designed by</param>
        /// <param name="companyName">company name</param>
        /// <param name="ratingName">rating name</param>
        /// <param name="embeddedImage">embedded image</param>
        /// <param name="description">Description</param>
        /// <param name="needsToBeImported">needs to be imported</param>
        /// <param name="categoryItemsCheckedListBox">Category Items</param>
        /// <param name="keywordCheckedListBox">Keywords</param>
        /// <param name="comboBoxEmbroideryDesignRating">selected rating</param>
        /// <returns></returns>
        public override bool Save(string name, 
            string filelocation,
            int stitchCount, 
            decimal designSize_Width,
            decimal designSize_Height,
            string designSize_Measurement,
            string designedBy,
            string companyName,
            string ratingName,
            string embeddedImage,
            string description,
            bool needsToBeImported,
            CheckedListBox categoryItemsCheckedListBox,
            CheckedListBox keywordCheckedListBox,
            ComboBox comboBoxEmbroideryDesignRating)
        {

            bool ret = false;


            Designs myEmbroideryDesigns = new Designs();
            DataTable currentTable;

            int ratingid = 0;

            // With no rating combo or nothing selected the rating id stays 0 and the ratingName
            // argument is passed on unchanged but unused.
            if (comboBoxEmbroideryDesignRating != null)
            {
                if (comboBoxEmbroideryDesignRating.SelectedItem != null)
                {
                    ratingName = comboBoxEmbroideryDesignRating.SelectedItem.ToString();
                    ratingid = GetRatingID(ratingName);
                }
            }

            //load or add a new record
            if (currentID == 0)
            {
                //add

                //load the top 1 
                currentTable = myEmbroideryDesigns.LoadTop(1);

                // The DAO keeps a copy of the top-1 table as its working table, so the new row is
                // added against the real column layout without loading every design.
                myEmbroideryDesigns.userDataTable = currentTable.Copy();

                ret = myEmbroideryDesigns.Add(currentTable, name, filelocation, stitchCount, designSize_Width, 
                    designSize_Height, designSize_Measurement, designedBy, companyName, ratingid, embeddedImage, description, needsToBeImported);
            }
            else
            {
                //load
                currentTable = myEmbroideryDesigns.Load(currentID);
                //change
                ret = myEmbroideryDesigns.Change(currentID, name, filelocation, stitchCount, designSize_Width,
                    designSize_Height, designSize_Measurement, designedBy, companyName, ratingid, embeddedImage, description, needsToBeImported);

            }

            //save
            if (ret == true)
            {
                // Only a successful Add or Change is written to the database.
                ret = myEmbroideryDesigns.Save();

            }


            if (ret == true)
            {

                DataRow designRow;
                // A new design's id, which the link tables need, is read from the row Add appended
                // (a design of the same name, also a deleted one, may come first by name); an
                // edited design is found again by name in its own table.
                designRow = (currentID == 0) ? currentTable.Rows[currentTable.Rows.Count - 1] : myEmbroideryDesigns.Find(name);
                if (designRow != null)
                {
                    // The id goes through ToString and Convert.ToInt32, so a DBNull or non-numeric
                    // id throws here instead of being skipped.
                    currentID = System.Convert.ToInt32(designRow[myEmbroideryDesigns.FIELD_DESIGNID].ToString());
                }

                //create moduleitem category items table
                ret = SaveModuleItemCategoryItems("Designs", categoryItemsCheckedListBox);

                // Keywords are saved only when the category links succeeded, so a false return may
                // leave the design saved without its keyword links.
                if (ret == true)
                {
                    //create moduleitem keywords table
                    ret = SaveModuleItemKeywords(keywordCheckedListBox);

                }
            }

            myEmbroideryDesigns = null;
            
            return ret;


        }


        #region Logic

        /// <summary>
        /// Gets the delete message.
        /// </summary>
        /// <param name="embroideryDesignName">embroideryDesign name</param>
        /// <returns></returns>
        public override string GetDeleteMessage(string embroideryDesignName)
        {
            // The name is inserted as given, so an empty name leaves a double space in the
            // message.
            string msg = "Are you sure you want to delete the " + embroideryDesignName + " embroideryDesign?";
            return msg;
        }

        #endregion logic

        #endregion


        #endregion

        #endregion Methods

    }
}
