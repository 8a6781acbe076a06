using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using System.Data;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController
{
  /// <summary>
  /// Controller for the wish list dialog. It only adds a duplicate-name check on top of the base
  /// controller.
  /// </summary>
  public class MyWishListListAddEditItemController : IAddEditItemController
  {
    //********************************************************************************************
    // private Properties.
    //********************************************************************************************
    ///<summary>This string is used by all the "Log" functions in this class to specify the class that the message came from.</summary>
    private const string MODULENAME = "MyWishListListAddEditItemController.cs"; //this is used in all the "Log" functions.

    ///<summary>This initializes the constructor for this class</summary>
    ///<param name="datarow">The dataRow of the item to edit.</param>
    ///<param name="mode">This is the mode the form is opened as Add, Edit, List.</param>
    ///<param name="mdiparent">This is the parent for the form.</param>
    ///<param name="currentmodule">This the easyModule that is calling this object.</param>
    ///<returns>Nothing. This is a constructor.</returns>
    public MyWishListListAddEditItemController(DataRow datarow, string mode, Form mdiparent, easyModule currentmodule)
    {
      //********************************************************************************************
      // 1.	Parameters (passed as global variables):
      //		1.	mdiParent is passed to the new forms openForm() method.
      //		
      // 2.	Method Called By:
      //      1.	zalteRex program.
      // 
      // 3. Method Calls:
      //      1.	None.
      //		
      // 4.	Returns to: 
      //      1.	zalteRex program.
      //********************************************************************************************
      currentDataRow = datarow;
      mdiParent = mdiparent;
      // The mode argument sets currentMode.
      currentMode = GetMode(mode);
      currentModule = currentmodule;
    }

    /// <summary>This overrides the interface method IsDuplicateName in IAddEditItemController.</summary>
    public override bool IsDuplicateName(string newName)
    {
      //********************************************************************************************
      // 1.	Parameters:
      //		1.	newName - the name of the wish list that I am checking to see if it exists already.
      //		
      // 2.	Method Called By:
      //      1.	Add and Edit buttons.
      // 
      // 3. Method Description:
      //      1.	This is used to override the base duplicate name check with a lookup in the
      //      wish lists.
      //		
      // 4.	Returns to: 
      //      1.	bool - true if the entry is a duplicate. false if it is not.
      //********************************************************************************************
      bool result = false;

      // A row found with this name counts as a duplicate unless it is the row being edited.
      MyWishListLists MyWishListLists = new MyWishListLists();
      DataRow currentDataRow = MyWishListLists.Find(newName);
      if(currentDataRow != null && (this.currentDataRow == null || currentDataRow[MyWishListLists.FIELD_MYWISHLISTLISTID].ToString() != this.currentDataRow[MyWishListLists.FIELD_MYWISHLISTLISTID].ToString()))
      {
        result = true;
      }
      MyWishListLists = null;
      return result;
    }
  }
}
