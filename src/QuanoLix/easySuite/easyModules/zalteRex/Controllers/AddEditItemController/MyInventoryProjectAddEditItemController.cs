using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController 
{
    /// <summary>
    /// This class is used to add, edit or delete a project item after user 
    /// initialization with the following functions:
    /// 1. User sets up a project.
    /// 2. User selects a project from the combo box.
    /// 3. User enters an amount.
    /// 4. User selects a project size from the combo box.
    /// 5. User selects a rating from the combo box.
    /// </summary>
    public class MyInventoryProjectAddEditItemController : IAddEditItemController
    {
        #region private constants
        // module name 
        private const string MODULENAME = "MyInventoryProjectAddEditItemController.cs";
        /// <summary>
        /// This is the delimiter for joining or splitting values held as comma-separated text.
        /// </summary>
        public String delimStr = ",";

        #endregion private constants

        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public MyInventoryProjectAddEditItemController(int currentid, Form mdiparent, easyModule currentmodule)
        {
            mdiParent = mdiparent;

            if (currentmodule != null)
            {
                currentModule = currentmodule;
                // The module and its id are set only when a module is given. Otherwise
                // currentModuleID keeps its default value, and the module-item lookups use that
                // value.
                currentModuleID = currentmodule.currentModuleID;
            }
            
            // The mode starts as Add. An id of 0 means a new entry. Any other id loads the
            // project, its category items and its keywords, then switches to Edit.
            currentMode = IAddEditItemController.Mode.Add;
            currentID = currentid;
            if (currentID == 0)
            {
                currentMode = IAddEditItemController.Mode.Add;
            }
            else
            {
                LoadProjectData(currentID);
                LoadCategoryItemData(currentID);
                LoadKeywordData(currentID);
                currentMode = IAddEditItemController.Mode.Edit;
            }
        }

        #endregion constructor

        #region public functions
        /// <summary>
        /// This method loads the project category items listbox 
        /// </summary>
        /// <param name="checkedListBoxProjectCategoryItems"></param>
        public override void LoadProjectCategoryItemsListBox(CheckedListBox checkedListBoxProjectCategoryItems)
        {
            // 1st clear listbox
            this.ClearListBox(checkedListBoxProjectCategoryItems);
            
            // get the projects category id
            int _categoryid = GetCategoryID("PROJECTS");

            // project items are in category items data table, look in the PROJECTS category for 
            // category items
            CategoryItems _categoryitems = new CategoryItems();
            
            // Both the id and the deleted flag are converted before comparing. This keeps the test
            // numeric and boolean whatever the column types.
            string _rowfilter = "Convert(" + _categoryitems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + _categoryid + " and Convert(" + _categoryitems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
            
            // load categoryitem data
            if (categoryItemsDataTable == null)
            {
                // The category items table is cached on the controller. SetCategoryItemsData later
                // looks up names in this same table.
                categoryItemsDataTable = _categoryitems.Load();
            }

            string _tablename = _categoryitems.TABLE_NAME; 
            string _sortorder = _categoryitems.FIELD_CATEGORYITEMNAME;
            DataView _rowsfound = new DataView(categoryItemsDataTable, _rowfilter, _sortorder, DataViewRowState.CurrentRows);
            // The list must be filled before SetCategoryItemsData runs, because items are checked
            // by matching their text.
            this.LoadListBox(checkedListBoxProjectCategoryItems, _rowsfound, _rowfilter, _categoryitems.FIELD_CATEGORYITEMNAME);
            
            // read previous saved project category items to update listboxitems 
            // that were selected. Ref. issue #209.
            this.SetCategoryItemsData(checkedListBoxProjectCategoryItems);
        }

        /// <summary>
        /// This method sets the category items of a project that were previously saved.
        /// </summary>
        /// <param name="checkedListBoxProjectCategoryItems"></param>
        public override void SetCategoryItemsData(CheckedListBox checkedListBoxProjectCategoryItems)
        {
            CategoryItems _categoryitems = new CategoryItems();
            ModuleItemCategoryItems _moduleitemcategoryitems = new ModuleItemCategoryItems();
            
            // The saved links are reloaded for the current module and entry on every call, so the
            // check marks follow the stored data.
            moduleItemCategoryItemsDataTable = _moduleitemcategoryitems.LoadByModuleItem(currentModuleID, currentID);

            if (moduleItemCategoryItemsDataTable != null)
            foreach (DataRow row in moduleItemCategoryItemsDataTable.Rows)
            {
                // The id goes through ToString before Convert, so a value stored as text or as a
                // number both parse the same way.
                int _categoryitemid = System.Convert.ToInt32(row[_moduleitemcategoryitems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
                
                //read the categoryitem table and find the id given
                DataRow _rowfound = _categoryitems.Find(this.categoryItemsDataTable, _categoryitemid);
                string _categoryitemname = _rowfound[_categoryitems.FIELD_CATEGORYITEMNAME].ToString();
                //match category
                if (checkedListBoxProjectCategoryItems != null)
                {
                    for (int i = 0; i < checkedListBoxProjectCategoryItems.Items.Count; i++)
                    {
                        // Matching is by exact display text. Only the first matching entry is
                        // checked, because the loop breaks.
                        if (checkedListBoxProjectCategoryItems.Items[i].ToString() == _categoryitemname)
                        {
                            checkedListBoxProjectCategoryItems.SetItemChecked(i, true);
                            break;
                        }
                    }
                }
            }
            
            _categoryitems = null;
            _moduleitemcategoryitems = null;
        }

        /// <summary>
        /// This method loads the project keywords listbox 
        /// </summary>
        /// <param name="checkedListBoxProjectKeywords"></param>
        public override void LoadProjectKeywordsListBox(CheckedListBox checkedListBoxProjectKeywords)
        {
            // 1st clear listbox
            this.ClearListBox(checkedListBoxProjectKeywords);

            // get the projects keyword category id
            int _categoryid = GetCategoryID("Projects");

            // look for Projects Module keywords
            Keywords _keywords = new Keywords();
            // Only keywords not marked deleted are kept. The flag is compared as a boolean.
            string _rowfilter = "Convert(" + _keywords.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";
            
            // load keyword data
            if (keywordsDataTable == null)
            {
                // keywords no longer tied to Projects category
                keywordsDataTable = _keywords.LoadByModule(currentModuleID);
            }

            string _tablename = _keywords.TABLE_NAME;
            string _sortorder = _keywords.FIELD_KEYWORDNAME;
            DataView _rowsfound = new DataView(keywordsDataTable, _rowfilter, _sortorder, DataViewRowState.CurrentRows);
            this.LoadKeywordListBox(checkedListBoxProjectKeywords);
            
            // load previous saved project keywords.
            this.LoadKeywordData(currentID);
            
            // read previous saved project keywords to update those listboxitems 
            // that were selected.
            this.SetKeywordsData(checkedListBoxProjectKeywords);
        }

        /// <summary>
        /// This method sets the keywords of a project that were previously saved.
        /// </summary>
        /// <param name="checkedListBoxProjectKeywords"></param>
        public override void SetKeywordsData(CheckedListBox checkedListBoxProjectKeywords)
        {
            
            Keywords _keywords = new Keywords();
            ModuleItemKeywords _moduleitemkeywords = new ModuleItemKeywords();

            // resync data
            moduleItemKeywordsDataTable = _moduleitemkeywords.LoadByModuleItem(currentModuleID, currentID);
            
            if (moduleItemKeywordsDataTable != null)
            foreach (DataRow row in moduleItemKeywordsDataTable.Rows)
            {
                int _keywordid = System.Convert.ToInt32(row[_moduleitemkeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
                
                //read the keywords table and find the id given
                DataRow _rowfound = _keywords.Find(this.keywordsDataTable, _keywordid);
                string _keywordname = _rowfound[_keywords.FIELD_KEYWORDNAME].ToString();
                //match keyword
                if (checkedListBoxProjectKeywords != null)
                {
                    for (int i = 0; i < checkedListBoxProjectKeywords.Items.Count; i++)
                    {
                        // Matching is by exact keyword name. Only the first match is checked.
                        if (checkedListBoxProjectKeywords.Items[i].ToString() == _keywordname)
                        {
                            checkedListBoxProjectKeywords.SetItemChecked(i, true);
                            break;
                        }
                    }
                }
            }
            
            _keywords = null;
            _moduleitemkeywords = null;
        }

        /// <summary>
        /// This method loads a project combo box without deleted projects.
        /// </summary>
        /// <param name="comboBox"></param>
        /// <returns></returns>
        public override ComboBox LoadProjectComboBox(ComboBox comboBox)
        {
            bool _showdeleted = false;
            // This overload always hides deleted projects.
            comboBox = LoadProjectComboBox(comboBox, _showdeleted);
            return comboBox;
        }

        /// <summary>
        /// This method loads up a select project combobox 
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="showDeleted"></param>
        /// <returns></returns>
        public override ComboBox LoadProjectComboBox(ComboBox comboBox, bool showDeleted)
        {
            this.ClearComboBox(comboBox);

            Projects _projects = new Projects();

            // load projects data
            if (projectsDataTable == null)
            {
                projectsDataTable = _projects.Load();
            }
            
            string _rowfilter = "";

            if (!showDeleted)
            {
                // With showDeleted true the filter stays empty, and the view shows every row of
                // the cached table.
                _rowfilter = "Convert(" + _projects.FIELD_PROJECTISDELETED + ", 'System.Boolean') = false";
            }

            string _tablename = _projects.TABLE_NAME;
            string _sortorder = _projects.FIELD_PROJECTNAME;
            DataView _rowsfound = new DataView(projectsDataTable, _rowfilter, _sortorder, DataViewRowState.CurrentRows);
            this.LoadComboBox(comboBox, _rowsfound, _projects.FIELD_PROJECTNAME);

            return comboBox;
        }

        /// <summary>
        /// This method loads a project size combo box.
        /// </summary>
        /// <param name="comboBox"></param>
        /// <returns></returns>
        public override ComboBox LoadProjectSizesComboBox(ComboBox comboBox)
        {
            this.ClearComboBox(comboBox);
            // "-- None --" is the first entry so a size can be left unset. The rating list has no
            // such entry.
            comboBox.Items.Add("-- None --");
            int _categoryid = GetCategoryID("PROJECTSIZES");
            // Sizes are category items of the PROJECTSIZES category.
            LoadComboBox(comboBox, _categoryid);
            return comboBox;
        }

        /// <summary>
        /// This method loads a project rating combo box.
        /// </summary>
        /// <param name="comboBoxProjectRating"></param>
        /// <returns></returns>
        public override ComboBox LoadProjectRatingComboBox(ComboBox comboBoxProjectRating)
        {
            this.ClearComboBox(comboBoxProjectRating);
            // Ratings are category items of the RATINGS category.
            int _categoryid = GetCategoryID("RATINGS");
            comboBoxProjectRating = LoadComboBox(comboBoxProjectRating, _categoryid);

            return comboBoxProjectRating;
        }

        /// <summary>
        /// This method loads a project data entry. It loads projectname, amount, projectsize,
        /// and rating from database.
        /// </summary>
        /// <param name="myInventoryProjectID"></param>
        /// <returns></returns>
        public override bool LoadProjectData(int myInventoryProjectID)
        {
            bool _exists = false;

            MyInventoryProjects _myinventoryprojects = new MyInventoryProjects();
            
            // load data
            DataTable _dt = _myinventoryprojects.Load(myInventoryProjectID);
            if (_dt != null)
            {
                if (_dt.Rows.Count > 0)
                {
                    // Only the first returned row is used. Finding a row also puts the controller
                    // in Edit mode.
                    currentDataRow = _dt.Rows[0];
                    currentMode = IAddEditItemController.Mode.Edit;
                }
            }

            _myinventoryprojects = null;
            _exists = true;
            return _exists;
            
        }
        
        /// <summary>
        /// This method saves the project.
        /// </summary>
        /// <returns></returns>
        public override bool Save(
                    string projectName, 
                    decimal amount, 
                    string projectSizeName,
                    string ratingName,
                    int myinventorylistid,
                    string description,
                    CheckedListBox categoryItemsCheckedListBox,
                    CheckedListBox keywordCheckedListBox,
                    ComboBox comboBoxProject,
                    ComboBox comboBoxProjectSize,
                    ComboBox  comboBoxProjectRating
            )
        {
            /*
            * save project, category items and keyword.
            */

            bool _saved = false;

            MyInventoryProjects _myinventoryprojects = new MyInventoryProjects();
            DataTable _dt;

            int _projectid = 0;

            // A selected combo box item replaces the name passed in and gives the id. With nothing
            // selected, the id stays 0.
            if (comboBoxProject != null)
                if (comboBoxProject.SelectedItem != null)
                {
                    projectName = comboBoxProject.SelectedItem.ToString();
                    _projectid = GetProjectID(projectName);
                }

            int _projectsizeid = 0;
            if (comboBoxProjectSize != null)
                if (comboBoxProjectSize.SelectedItem != null)
                {
                    projectSizeName = comboBoxProjectSize.SelectedItem.ToString();
                    _projectsizeid = GetProjectSizeID(projectSizeName);
                }

            int _ratingid = 0;
            if (comboBoxProjectRating != null)
                if (comboBoxProjectRating.SelectedItem != null)
                {
                    ratingName = comboBoxProjectRating.SelectedItem.ToString();
                    _ratingid = GetRatingID(ratingName);
                }

            // An id of 0 adds a new entry. Any other id changes the entry with that id.
            if (currentID == 0)
            {
                _dt = _myinventoryprojects.Load();
                _saved = _myinventoryprojects.Add(
                            _myinventoryprojects.currentDataTable,
                            _projectid,
                            amount,
                            _projectsizeid,
                            _ratingid,
                            myinventorylistid,
                            description);
            }
            else
            {
                _dt = _myinventoryprojects.Load(currentID);
                _saved = _myinventoryprojects.Change(
                            currentID,
                            _projectid,
                            amount,
                            _projectsizeid,
                            _ratingid,
                            myinventorylistid,
                            description);
            }

            if (_saved == true)
            {
                // Changes are written out only after Add or Change succeeded. A failed Add or
                // Change skips the write.
                _saved = _myinventoryprojects.Save();
            }

            // get currentid
            if (_saved == true)
            {
                // After the save, the id is read back from the new entry, the last row added to the
                // table, or from the row found for currentID. Later saves use it to link category
                // items and keywords.
                DataRow row = (currentID == 0)
                    ? _myinventoryprojects.currentDataTable.Rows[_myinventoryprojects.currentDataTable.Rows.Count - 1]
                    : _myinventoryprojects.Find(currentID);
                if (row != null)
                {
                    currentID = System.Convert.ToInt32(row[_myinventoryprojects.FIELD_MYINVENTORYPROJECTID].ToString());
                }

                // Category items are saved first, and keywords only if that step succeeded. The
                // first failure is what the method returns.
                _saved = SaveModuleItemCategoryItems("Projects", categoryItemsCheckedListBox);
                if (_saved == true)
                {
                    _saved = SaveModuleItemKeywords(keywordCheckedListBox);
                } 
            }
            
            // remove unused object
            _myinventoryprojects  = null;
            
            return _saved;
        }

        /// <summary>
        /// This method gets the message used prior to deleting an item..
        /// </summary>
        /// <param name="projectName"></param>
        /// <returns></returns>
        public override string GetDeleteMessage(string projectName)
        {
            // The project name is put into the prompt as given. An empty name still gives a
            // complete sentence.
            string _deletemessage = "Are you sure you want to delete the " + projectName + " project?";
            return _deletemessage;
        }

        #endregion public functions
    }
}
