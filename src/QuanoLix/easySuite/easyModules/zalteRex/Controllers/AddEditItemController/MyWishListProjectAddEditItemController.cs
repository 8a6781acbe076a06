/*
 * Edits a single wish-list project and its category-item and keyword links, driving the combo
 * boxes and checked list boxes of the add/edit form. The constructor picks Add or Edit from the
 * id: zero means a new entry, and any other value loads the project row and its links first. The
 * list-box loaders keep the category-item, keyword and project tables in fields, so each is
 * fetched once per controller and later calls filter the cached copy. The Set methods look rows up
 * in those cached tables, so they depend on the matching loader having filled them. Save writes
 * the project row, updates currentID from the saved row, then saves the category-item and keyword
 * links.
 */
using System;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.IOFunctions;

using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController
{
  public class MyWishListProjectAddEditItemController : IAddEditItemController
  {
    //********************************************************************************************
    // private Properties.
    //********************************************************************************************
    ///<summary>This string is used by all the "Log" functions in this class to specify the class that the message came from.</summary>
    private const string MODULENAME = "MyWishListProjectAddEditItemController.cs"; //this is used in all the "Log" functions.

    //********************************************************************************************
    // public Properties.
    //********************************************************************************************
    public String delimStr = ",";

    //********************************************************************************************
    // Constructors.
    //********************************************************************************************
    ///<summary>This initializes the constructor for this class</summary>
    ///<param name="currentid">The index id of the item to edit</param>
    ///<param name="mdiparent">This is the parent of the object being 
    /// opened so all popups will work with it.</param>
    ///<param name="currentmodule">This the easyModule that is calling this object.</param>
    ///<returns>Nothing. This is a constructor.</returns>
    public MyWishListProjectAddEditItemController(int currentid, Form mdiparent, easyModule currentmodule)
    {
      //********************************************************************************************
      // 1.	Parameters (passed as global variables):
      //		1.	mdiParent is passed to the new forms openForm() method.
      //		
      // 2.	Method Called By:
      //      1.	zalteRex program.
      // 
      // 3. Method Calls:
      //      1.	LoadProjectData, LoadCategoryItemData and LoadKeywordData when editing.
      //		
      // 4.	Returns to: 
      //      1.	zalteRex program.
      //********************************************************************************************
      mdiParent = mdiparent;
      // When no module is passed, currentModule and currentModuleID keep their defaults, and the
      // module-scoped link lookups later run with that default id.
      if (currentmodule != null)
      {
        currentModule = currentmodule;
        currentModuleID = currentmodule.currentModuleID;
      }

      // Add is set before the id test, so the mode is defined even when the id is zero and no data
      // is loaded.
      currentMode = IAddEditItemController.Mode.Add;
      currentID = currentid;
      if (currentID == 0)
      {
        currentMode = IAddEditItemController.Mode.Add;
      }
      else
      {
        // The project row is loaded before the two link loads, and the mode moves to Edit only
        // after all three calls return.
        LoadProjectData(currentID);
        LoadCategoryItemData(currentID);
        LoadKeywordData(currentID);

        currentMode = IAddEditItemController.Mode.Edit;
      }
    }

    /// <summary>This overrides the interface method LoadProjectCategoryItemsListBox in IAddEditItemController</summary>
    public override void LoadProjectCategoryItemsListBox(CheckedListBox checkedListBoxProjectCategoryItems)
    {      
      //--------------------------------------------------------------------------------------------------------
      //  Clear the list box first.
      //--------------------------------------------------------------------------------------------------------
      ClearListBox(checkedListBoxProjectCategoryItems);

      //--------------------------------------------------------------------------------------------------------
      //  Load the list box with the category items.
      //--------------------------------------------------------------------------------------------------------
      int myCategoryID = this.GetCategoryID("PROJECTS");
      // The filter keeps only items in the looked-up category that are not flagged deleted; with a
      // category id of 7 it reads Convert(categoryId, 'System.Int32') = 7 and Convert(isDeleted,
      // 'System.Boolean') = false, so the match holds whatever type the columns are stored as.
      CategoryItems CategoryItems = new CategoryItems(); 
      string myFilterExpression = "Convert(" + CategoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + myCategoryID + " and Convert(" + CategoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

      // The table is fetched once and cached; later calls reuse it, so rows added elsewhere after
      // the first call do not appear until a new controller is made.
      if (this.categoryItemsDataTable == null)
      {
        this.categoryItemsDataTable = CategoryItems.Load();            
      }

      string myTableName = CategoryItems.TABLE_NAME;
      string mySortExpression = CategoryItems.FIELD_CATEGORYITEMNAME;
      // CurrentRows limits the view to rows in their current state, and the sort puts the items in
      // name order in the list box.
      DataView categoryItemsDataView = new DataView(this.categoryItemsDataTable, myFilterExpression, mySortExpression, DataViewRowState.CurrentRows);

      LoadListBox(checkedListBoxProjectCategoryItems, categoryItemsDataView, myFilterExpression, CategoryItems.FIELD_CATEGORYITEMNAME);

      // Checking runs only after the list is filled, because SetCategoryItemsData matches the list
      // entries by text.
      this.SetCategoryItemsData(checkedListBoxProjectCategoryItems);
    }

    /// <summary>This overrides the interface method SetCategoryItemsData in IAddEditItemController</summary>
    public override void SetCategoryItemsData(CheckedListBox checkedListBoxProjectCategoryItems)
    {
      //--------------------------------------------------------------------------------------------------------
      //  Set the current checklistbox with the ModuleItemCategoryItem data.
      //--------------------------------------------------------------------------------------------------------
      CategoryItems tmpCategoryItems = new CategoryItems();
      // The links are loaded for the current module and item id, so a new item with id zero gets
      // whatever links exist under that id.
      ModuleItemCategoryItems ModuleItemCategoryItems = new ModuleItemCategoryItems();
      moduleItemCategoryItemsDataTable = ModuleItemCategoryItems.LoadByModuleItem(this.currentModuleID, this.currentID);
      if (moduleItemCategoryItemsDataTable != null)
      {
        foreach (DataRow tmpmoduleItemCategoryItem in moduleItemCategoryItemsDataTable.Rows)
        {
          // Each link stores only the category item id; the name is found in the cached
          // categoryItemsDataTable, which LoadProjectCategoryItemsListBox must have filled first.
          int myCategoryItemID = System.Convert.ToInt32(tmpmoduleItemCategoryItem[ModuleItemCategoryItems.FIELD_MODULEITEMCATEGORYITEMCATEGORYITEMID].ToString());
          DataRow myCategoryItemDataRow = tmpCategoryItems.Find(categoryItemsDataTable, myCategoryItemID);
          string myCategoryItemName = myCategoryItemDataRow[tmpCategoryItems.FIELD_CATEGORYITEMNAME].ToString();
          if (checkedListBoxProjectCategoryItems != null)
          {
            // The first list entry whose text equals the item name is checked and the search
            // stops, so a name that appears twice only checks its first entry, and a linked item
            // not in the list is skipped.
            for (int i=0;i<checkedListBoxProjectCategoryItems.Items.Count;i++)
            {
              if (checkedListBoxProjectCategoryItems.Items[i].ToString() == myCategoryItemName)
              {
                checkedListBoxProjectCategoryItems.SetItemChecked(i, true);
                break;
              }
            }
          }
        }
      }
      // The helper objects are released once checking ends; the loaded link table stays in
      // moduleItemCategoryItemsDataTable.
      tmpCategoryItems = null;
      ModuleItemCategoryItems = null;
    }

    /// <summary>This overrides the interface method LoadProjectKeywordsListBox in IAddEditItemController</summary>
    public override void LoadProjectKeywordsListBox(CheckedListBox checkedListBoxProjectKeywords)
    {      
      //--------------------------------------------------------------------------------------------------------
      //  Clear the list box first.
      //--------------------------------------------------------------------------------------------------------
      ClearListBox(checkedListBoxProjectKeywords);

      //--------------------------------------------------------------------------------------------------------
      //  Load the list box with the keywords.
      //--------------------------------------------------------------------------------------------------------
      int myCategoryID = this.GetCategoryID("Projects");
      // Only keywords not flagged deleted pass the filter, using the same Convert pattern as the
      // category items so the boolean test works whatever the stored type.
      Keywords KeywordItems = new Keywords();
      string myFilterExpression = "Convert(" + KeywordItems.FIELD_KEYWORDISDELETED + ", 'System.Boolean') = false";
        
      // Keywords are loaded once for the current module and cached, and SetKeywordsData later
      // looks names up in this same table.
      if (this.keywordsDataTable == null)
      {
        this.keywordsDataTable = KeywordItems.LoadByModule(this.currentModuleID);            
      }

      string myTableName = KeywordItems.TABLE_NAME;
      string mySortExpression = KeywordItems.FIELD_KEYWORDNAME;
      DataView keywordItemsDataView = new DataView(this.keywordsDataTable, myFilterExpression, mySortExpression, DataViewRowState.CurrentRows);
        
      // The list is filled, then the keyword links are reloaded for currentID, then the matching
      // entries are checked, and this order lets the checks find the entries.
      LoadKeywordListBox(checkedListBoxProjectKeywords);
      LoadKeywordData(this.currentID);
      this.SetKeywordsData(checkedListBoxProjectKeywords);
    }

    /// <summary>This overrides the interface method SetKeywordsData in IAddEditItemController</summary>
    public override void SetKeywordsData(CheckedListBox checkedListBoxProjectKeywords)
    {
      //--------------------------------------------------------------------------------------------------------
      //  Set the current ModuleItemKeyword data.
      //--------------------------------------------------------------------------------------------------------
      Keywords tmpKeywords = new Keywords();
      ModuleItemKeywords ModuleItemKeywords = new ModuleItemKeywords();
      // The keyword links for this module item replace the field's previous contents on every
      // call.
      moduleItemKeywordsDataTable = ModuleItemKeywords.LoadByModuleItem(this.currentModuleID, this.currentID);
      if (this.moduleItemKeywordsDataTable != null)
      {
        foreach (DataRow tmpmoduleItemKeyword in this.moduleItemKeywordsDataTable.Rows)
        {
          // Each link holds a keyword id, which is turned into a name through the cached
          // keywordsDataTable so it can be compared with the list entry text.
          int myKeywordID = System.Convert.ToInt32(tmpmoduleItemKeyword[ModuleItemKeywords.FIELD_MODULEITEMKEYWORDKEYWORDID].ToString());
          DataRow myKeywordDataRow = tmpKeywords.Find(keywordsDataTable, myKeywordID);
          string myKeyword = myKeywordDataRow[tmpKeywords.FIELD_KEYWORDNAME].ToString();
          if (checkedListBoxProjectKeywords != null)
          {
            // As with category items, only the first entry whose text matches is checked, and
            // names with no entry are ignored.
            for (int i=0;i<checkedListBoxProjectKeywords.Items.Count;i++)
            {
              if (checkedListBoxProjectKeywords.Items[i].ToString() == myKeyword)
              {
                checkedListBoxProjectKeywords.SetItemChecked(i, true);
                break;
              }
            }
          }
        }
      }
      tmpKeywords = null;
      ModuleItemKeywords = null;
    }

    /// <summary>This overrides the interface method LoadProjectComboBox in IAddEditItemController.</summary>
    public override ComboBox LoadProjectComboBox(ComboBox comboBox)
    {
      // The one-argument overload hides deleted projects by passing false for showDeleted.
      bool showDeleted = false;
      comboBox = LoadProjectComboBox(comboBox, showDeleted);
      return comboBox;
    }

    /// <summary>This overrides the interface method LoadProjectComboBox in IAddEditItemController.</summary>
    public override ComboBox LoadProjectComboBox(ComboBox comboBox, bool showDeleted)
    {
      //--------------------------------------------------------------------------------------------------------
      //  Clear the combo box first.
      //--------------------------------------------------------------------------------------------------------
      ClearComboBox(comboBox);

      //--------------------------------------------------------------------------------------------------------
      //  Load the combo box with the values from the database.
      //--------------------------------------------------------------------------------------------------------
      Projects tmpProjects = new Projects();
      // The projects table is fetched on the first call only; later calls, even with a different
      // showDeleted, filter the same cached rows.
      if (this.projectsDataTable == null)
      {
        this.projectsDataTable = tmpProjects.Load();            
      }

      string myFilterExpression = "";
      // With showDeleted true the filter stays empty, and an empty DataView filter lets every
      // current row through, deleted ones included.
      if (showDeleted == false)
      {
        myFilterExpression = "Convert(" + tmpProjects.FIELD_PROJECTISDELETED + ", 'System.Boolean') = false";
      }
      
      string myTableName = tmpProjects.TABLE_NAME;
      string mySortExpression = tmpProjects.FIELD_PROJECTNAME;
      DataView projectsDataView = new DataView(this.projectsDataTable, myFilterExpression, mySortExpression, DataViewRowState.CurrentRows);

      // Entries are added in project-name order from the sorted view, showing the project name
      // column.
      LoadComboBox(comboBox, projectsDataView, tmpProjects.FIELD_PROJECTNAME);
      return comboBox;
    }

    /// <summary>This overrides the interface LoadProjectSizeComboBox method in IAddEditItemController</summary>
    public override ComboBox LoadProjectSizesComboBox(ComboBox comboBox)
    {
      //--------------------------------------------------------------------------------------------------------
      //  Clear the combo box first.
      //--------------------------------------------------------------------------------------------------------
      ClearComboBox(comboBox);

      //--------------------------------------------------------------------------------------------------------
      //  Add the empty selection entry.
      //--------------------------------------------------------------------------------------------------------
      comboBox.Items.Add("-- None --");

      //--------------------------------------------------------------------------------------------------------
      //  Load the combo box with the values from the database.
      //--------------------------------------------------------------------------------------------------------
      int myCategoryID = this.GetCategoryID("PROJECTSIZES");
      // The category items load after the "-- None --" entry, so that entry is always the first
      // choice in the list.
      this.LoadComboBox(comboBox, myCategoryID);   

      return comboBox;
    }

    /// <summary>This overrides the interface LoadProjectRatingComboBox method in IAddEditItemController</summary>
    public override ComboBox LoadProjectRatingComboBox(ComboBox comboBoxProjectRating)
    {
      //--------------------------------------------------------------------------------------------------------
      //  Clear the combo box first.
      //--------------------------------------------------------------------------------------------------------
      ClearComboBox(comboBoxProjectRating);

      //--------------------------------------------------------------------------------------------------------
      //  Load the combo box with the values from the database.
      //--------------------------------------------------------------------------------------------------------
      int myCategoryID = this.GetCategoryID("RATINGS");
      // Ratings come from the category found by GetCategoryID, filled through the same
      // LoadComboBox overload that takes a category id.
      comboBoxProjectRating = this.LoadComboBox(comboBoxProjectRating, myCategoryID);              
      return comboBoxProjectRating;
    }

    /// <summary>Sets the controller's currentRowData DataRow to the specified project's DataRow values.</summary> 
    public override bool LoadProjectData(int myWishListProjectID)
    {
      bool success = false;
      MyWishListProjects tmpMyWishListProjects = new MyWishListProjects();

      // The project is loaded by its id, and only the first returned row is kept as
      // currentDataRow.
      DataTable tmpmyWishListProjectDataTable = tmpMyWishListProjects.Load(myWishListProjectID);
      if(tmpmyWishListProjectDataTable != null)
      {
        // When no row comes back, currentDataRow and currentMode keep the values they had before
        // the call.
        if(tmpmyWishListProjectDataTable.Rows.Count > 0)
        {
          currentDataRow = tmpmyWishListProjectDataTable.Rows[0];
          currentMode = IAddEditItemController.Mode.Edit;
          
        }
      }
      tmpMyWishListProjects = null;
      
      success = true;
      return success;
    }

    /// <summary>This overrides the interface method Save in IAddEditItemController.</summary>
    public override bool Save(string projectName, decimal amount, string projectSizeName, string ratingName, int mywishListlistid, string description, CheckedListBox categoryItemsCheckedListBox, CheckedListBox keywordCheckedListBox, ComboBox comboBoxProject, ComboBox comboBoxProjectSize, ComboBox comboBoxProjectRating)
    {
      bool success = false;
      MyWishListProjects tmpMyWishListProjects = new MyWishListProjects();
      DataTable mytmymyWishListProjectsDataTable;
      
      // Each id stays 0 when its combo box is null or has no selection, and the passed name
      // argument is then left unchanged.
      int myProjectID = 0;
      if (comboBoxProject != null)
      {
        if (comboBoxProject.SelectedItem != null)
        {
          projectName = comboBoxProject.SelectedItem.ToString();
          myProjectID = GetProjectID(projectName);
        }
      }

      int mySizeID = 0;
      if (comboBoxProjectSize != null)
      {
        if (comboBoxProjectSize.SelectedItem != null)
        {
          projectSizeName = comboBoxProjectSize.SelectedItem.ToString();
          mySizeID = GetProjectSizeID(projectSizeName);
        }
      }

      int myRatingID = 0;
      if (comboBoxProjectRating != null)
      {
        if (comboBoxProjectRating.SelectedItem != null)
        {
          ratingName = comboBoxProjectRating.SelectedItem.ToString();
          myRatingID = GetRatingID(ratingName);
        }
      }

      // A currentID of zero adds a new row and any other value changes the existing row with that
      // id.
      if (currentID == 0)
      {
        // Load runs before Add, and Add is then given the object's currentDataTable as the table
        // to add to.
        mytmymyWishListProjectsDataTable = tmpMyWishListProjects.Load();               
        success = tmpMyWishListProjects.Add(tmpMyWishListProjects.currentDataTable, myProjectID, amount, mySizeID, myRatingID, mywishListlistid, description);
      }
      else
      {
        mytmymyWishListProjectsDataTable = tmpMyWishListProjects.Load(currentID);
        success = tmpMyWishListProjects.Change(currentID, myProjectID, amount, mySizeID, myRatingID, mywishListlistid, description);        
      }

      // The DAO's Save runs only after a successful Add or Change, and the link saves further down
      // run only after it succeeds.
      if (success == true)
      {
        success = tmpMyWishListProjects.Save();
      }

      if (success == true)
      {
        // A new entry is the last row added to the table; an existing one is found by its
        // currentID.
        DataRow currentDataRow = (this.currentID == 0)
          ? tmpMyWishListProjects.currentDataTable.Rows[tmpMyWishListProjects.currentDataTable.Rows.Count - 1]
          : tmpMyWishListProjects.Find(this.currentID);
        // The row's project id is copied back into currentID, so after a first save the controller
        // refers to the new row and a later Save changes it instead of adding another.
        if (currentDataRow != null)
        {
          currentID = Convert.ToInt32(currentDataRow[tmpMyWishListProjects.FIELD_MYWISHLISTPROJECTID].ToString());
        }

        // Category-item links are saved before keywords, and a failed category save skips the
        // keyword save and is returned as false.
        success = SaveModuleItemCategoryItems("Projects", categoryItemsCheckedListBox);
        if(success == true)
        {
          success = SaveModuleItemKeywords(keywordCheckedListBox);
        }
      }

      tmpMyWishListProjects = null;
      return success;
    }

    /// <summary>This overrides the interface method GetDeleteMessage in IAddEditItemController.</summary>
    public override string GetDeleteMessage(string projectName)
    {
      // With projectName "Garden" the text is: Are you sure you want to delete the Garden project?
      string deleteCheck = "Are you sure you want to delete the " +
        projectName + " project?";
      return deleteCheck;
    }
  }
}
