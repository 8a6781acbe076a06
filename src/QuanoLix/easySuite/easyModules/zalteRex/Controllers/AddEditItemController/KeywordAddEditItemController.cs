using System;
using System.Data;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using System.Windows.Forms;

using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController
{
	/// <summary>This creates a new KeywordAddEditItemController object.</summary>
	public class KeywordAddEditItemController : IAddEditItemController 
  {
    //********************************************************************************************
    // private Properties.
    //********************************************************************************************
    ///<summary>This string is used by all the "Log" functions in this class to specify the class that the message came from.</summary>
    private const string MODULENAME = "KeywordAddEditItemController.cs"; //this is used in all the "Log" functions.

    //********************************************************************************************
    // Constructors.
    //********************************************************************************************
    /// <summary>This constructor is used by the Edit button.</summary>
    /// <param name="datarow">This is the DataRow object for the keyword value.</param>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected keyword in the keyword list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    public KeywordAddEditItemController(DataRow datarow, String mode, int currentmoduleid, Form mdiparent)
    {
      currentDataRow = datarow;
      // The module id passed in is stored in currentID. currentModuleID stays at its base value in
      // every constructor of this class.
      currentID = currentmoduleid;
      currentMode = GetMode(mode);      
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the Edit button.</summary>
    /// <param name="datarow">This is the DataRow object for the keyword value.</param>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected keyword in the keyword list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    /// <param name="currentmodule">This is the Module the form is attached to.</param>
    public KeywordAddEditItemController(DataRow datarow, String mode, int currentmoduleid, Form mdiparent, easyModule currentmodule)
    {
      currentDataRow = datarow;
      currentID = currentmoduleid;
      currentMode = GetMode(mode);      
      mdiParent = mdiparent;
      currentModule = currentmodule;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected keyword in the keyword list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    public KeywordAddEditItemController(String mode, int currentmoduleid, Form mdiparent)
    {
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected keyword in the keyword list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    /// <param name="currentmodule">This is the Module the form is attached to.</param>
    public KeywordAddEditItemController(String mode, int currentmoduleid, Form mdiparent, easyModule currentmodule)
    {
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
      currentModule = currentmodule;
    }

    /// <summary>This constructor is used by the Edit button.</summary>
    /// <param name="datarow">This is the DataRow object for the keyword value.</param>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected keyword in the keyword list.</param>
    /// <param name="name">The name of the keyword.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    public KeywordAddEditItemController(DataRow datarow, String mode, int currentmoduleid, String name, Form mdiparent)
    {
      currentDataRow = datarow;
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      // The keyword id is resolved by name during construction, so it reflects the data at that
      // moment.
      currentKeywordID = GetKeywordID(name);
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the Edit button.</summary>
    /// <param name="datarow">This is the DataRow object for the keyword value.</param>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected keyword in the keyword list.</param>
    /// <param name="name">The name of the keyword.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    /// <param name="currentmodule">This is the Module the form is attached to.</param>
    public KeywordAddEditItemController(DataRow datarow, String mode, int currentmoduleid, String name, Form mdiparent, easyModule currentmodule)
    {
      currentDataRow = datarow;
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      currentKeywordID = GetKeywordID(name);
      mdiParent = mdiparent;
      currentModule = currentmodule;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected keyword in the keyword list.</param>
    /// <param name="name">The name of the keyword</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    public KeywordAddEditItemController(String mode, int currentmoduleid, String name, Form mdiparent)
    {
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      // In Add mode the keyword id is still resolved from the name. A name that does not exist yet
      // returns whatever GetKeywordID returns for a miss.
      currentKeywordID = GetKeywordID(name);
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected keyword in the keyword list.</param>
    /// <param name="name">The name of the keyword</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    /// <param name="currentmodule">This is the Module the form is attached to.</param>
    public KeywordAddEditItemController(String mode, int currentmoduleid, String name, Form mdiparent, easyModule currentmodule)
    {
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      // In Add mode the keyword id is still resolved from the name. A name that does not exist yet
      // returns whatever GetKeywordID returns for a miss.
      currentKeywordID = GetKeywordID(name);
      mdiParent = mdiparent;
      currentModule = currentmodule;
    }
 	}	
}
