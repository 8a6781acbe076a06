using System;
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.IOFunctions;

using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController
{
  /// <summary>
  /// Controller for the project dialog. It overrides only how the rating combo box is filled.
  /// </summary>
  public class ProjectAddEditItemController : IAddEditItemController
  {
    //********************************************************************************************
    // private Properties.
    //********************************************************************************************
    ///<summary>This string is used by all the "Log" functions in this class to specify the class that the message came from.</summary>
    private const string MODULENAME = "ProjectAddEditItemController.cs"; //this is used in all the "Log" functions.

    //********************************************************************************************
    // Constructors.
    //********************************************************************************************
    /// <summary>This constructor is used by the ProjectAddEditItemController.cs</summary>
    public ProjectAddEditItemController(DataRow datarow, String mode, int currentid, Form mdiparent)
    {
      // The currentid argument is stored in currentID by both constructors.
      currentID = currentid;
      currentDataRow = datarow;
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the ProjectAddEditItemController.cs</summary>
    public ProjectAddEditItemController(DataRow datarow, String mode, int currentid, Form mdiparent, easyModule currentmodule)
    {
      currentDataRow = datarow;
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
      currentID = currentid;
      currentModule = currentmodule;
      // currentModuleID is copied from the module only when a module is passed in.
      if (currentModule != null)
      {
        this.currentModuleID = currentModule.currentModuleID;
      }
    }

    /// <summary>This overrides the interface method LoadProjectRatingComboBox in IAddEditItemController</summary>
    public override ComboBox LoadProjectRatingComboBox(ComboBox comboBoxProjectRating)
    {

      //--------------------------------------------------------------------------------------------------------
      //  Clear the combo box first.
      //--------------------------------------------------------------------------------------------------------
      ClearComboBox(comboBoxProjectRating);

      //--------------------------------------------------------------------------------------------------------
      //  Load the combo box with the values from the database.
      //--------------------------------------------------------------------------------------------------------
      Ratings Ratings = new Ratings(); 
      // Ratings are reloaded on every call, with no cached table.
      DataTable tmpRatingsDataTable = Ratings.Load();
      string myFilterExpression = "Convert(" + Ratings.FIELD_RATINGISDELETED + ", 'System.Boolean') = false";            
      
      string myTableName = Ratings.TABLE_NAME;
      // Ratings are sorted by name in descending order, so they list from the highest name to the
      // lowest.
      string mySortExpression = Ratings.FIELD_RATINGNAME + " DESC";
      DataView ratingsDataView = new DataView(tmpRatingsDataTable, myFilterExpression, mySortExpression, DataViewRowState.CurrentRows);

      LoadComboBox(comboBoxProjectRating, ratingsDataView, Ratings.FIELD_RATINGNAME);
      return comboBoxProjectRating;
    }

  }
}
