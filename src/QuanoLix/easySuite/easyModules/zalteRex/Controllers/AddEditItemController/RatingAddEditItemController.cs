using System;
using System.Data;
using QuanoLix.easySuite.easyModules.zalteRex.SystemUserDAO;
using System.Windows.Forms;

using QuanoLix.easySuite.IOFunctions;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.AddEditItemController
{
	/// <summary>This creates a new RatingAddEditItemController object.</summary>
	public class RatingAddEditItemController : IAddEditItemController
  {
    //********************************************************************************************
    // private Properties.
    //********************************************************************************************
    ///<summary>This string is used by all the "Log" functions in this class to specify the class that the message came from.</summary>
    private const string MODULENAME = "RatingAddEditItemController.cs"; //this is used in all the "Log" functions.

    //********************************************************************************************
    // Constructors.
    //********************************************************************************************
    /// <summary>This constructor is used by the Edit button.</summary>
    /// <param name="datarow">This is the DataRow object for the rating value.</param>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    public RatingAddEditItemController(DataRow datarow, String mode, int currentmoduleid, Form mdiparent)
    {
      currentDataRow = datarow;
      // The module id passed in is stored in currentID, not currentModuleID. The base class
      // methods that read currentID get this value.
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the Edit button.</summary>
    /// <param name="datarow">This is the DataRow object for the rating value.</param>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    /// <param name="currentmodule">This is the Module the form is attached to.</param>
    public RatingAddEditItemController(DataRow datarow, String mode, int currentmoduleid, Form mdiparent, easyModule currentmodule)
    {
      currentDataRow = datarow;
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
      currentModule = currentmodule;
    }

    /// <summary>This constructor is used by the Edit button.</summary>
    /// <param name="datarow">This is the DataRow object for the rating value.</param>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="parentid">This is the index of the currently selected parent item.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    public RatingAddEditItemController(DataRow datarow, String mode, int currentmoduleid, int parentid, Form mdiparent)
    {
      currentDataRow = datarow;
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      // parentID is set only by the constructors that take a parentid argument. The others leave
      // it at its base value.
      parentID = parentid;
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the Edit button.</summary>
    /// <param name="datarow">This is the DataRow object for the rating value.</param>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="parentid">This is the index of the currently selected parent item.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    /// <param name="currentmodule">This is the Module the form is attached to.</param>
    public RatingAddEditItemController(DataRow datarow, String mode, int currentmoduleid, int parentid, Form mdiparent, easyModule currentmodule)
    {
      currentDataRow = datarow;
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      parentID = parentid;
      mdiParent = mdiparent;
      currentModule = currentmodule;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    public RatingAddEditItemController(String mode, int currentmoduleid, Form mdiparent )
    {
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    /// <param name="currentmodule">This is the Module the form is attached to.</param>
    public RatingAddEditItemController(String mode, int currentmoduleid, Form mdiparent, easyModule currentmodule)
    {
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
      currentModule = currentmodule;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="parentid">This is the index of the currently selected parent item.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    public RatingAddEditItemController(String mode, int currentmoduleid, int parentid, Form mdiparent)
    {
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      parentID = parentid;
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="parentid">This is the index of the currently selected parent item.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    /// <param name="currentmodule">This is the Module the form is attached to.</param>
    public RatingAddEditItemController(String mode, int currentmoduleid, int parentid, Form mdiparent, easyModule currentmodule)
    {
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      parentID = parentid;
      mdiParent = mdiparent;
      currentModule = currentmodule;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    public RatingAddEditItemController(String mode, int currentmoduleid, String name, Form mdiparent)
    {
      // The name argument is accepted but not stored.
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    /// <param name="currentmodule">This is the Module the form is attached to.</param>
    public RatingAddEditItemController(String mode, int currentmoduleid, String name, Form mdiparent, easyModule currentmodule)
    {
      // The name argument is accepted but not stored.
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
      currentModule = currentmodule;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="ratingName">The name of the rating.</param>
		/// <param name="ratingValue">The value of the rating.</param>
		/// <param name="lastUpdated">The date of the last update of the record.</param>
    /// <param name="imageFileName">The embedded imagefile name of the rating.</param>
    /// <param name="embeddedImage">The image of the rating.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    public RatingAddEditItemController(String mode, int currentmoduleid, String ratingName, String ratingValue, string lastUpdated, String imageFileName, String embeddedImage, Form mdiparent)
    {
      // Only these two constructors fill currentModuleID and the rating fields. All the other
      // constructors put the module id into currentID instead.
      currentModuleID = currentmoduleid;
      currentRatingName = ratingName;
      currentRatingValue = ratingValue;
			currentLastUpdated = lastUpdated;
			currentImageFileName = imageFileName;
      currentEmbeddedImage = embeddedImage;
      mdiParent = mdiparent;
      // The mode is resolved after the fields are copied. The order has no effect here.
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="ratingName">The name of the rating.</param>
		/// <param name="ratingValue">The value of the rating.</param>
		/// <param name="lastUpdated">The date of the last update of the record.</param>
    /// <param name="imageFileName">The embedded imagefile name of the rating.</param>
    /// <param name="embeddedImage">The image of the rating.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    /// <param name="currentmodule">This is the Module the form is attached to.</param>
    public RatingAddEditItemController(String mode, int currentmoduleid, String ratingName, String ratingValue, string lastUpdated, String imageFileName, String embeddedImage, Form mdiparent, easyModule currentmodule)
    {
      // As in the constructor above, the module id goes into currentModuleID rather than
      // currentID.
      currentModuleID = currentmoduleid;
      currentRatingName = ratingName;
      currentRatingValue = ratingValue;
			currentLastUpdated = lastUpdated;
			currentImageFileName = imageFileName;
      currentEmbeddedImage = embeddedImage;
      mdiParent = mdiparent;
      currentMode = GetMode(mode);
      mdiParent = mdiparent;
      currentModule = currentmodule;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="parentid">This is the index of the currently selected Rating in the Ratings list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    public RatingAddEditItemController(String mode, int currentmoduleid, int parentid, String name, Form mdiparent)
    {
      // The name argument is accepted but not stored. Only the parent id is kept.
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      parentID = parentid;
      mdiParent = mdiparent;
    }

    /// <summary>This constructor is used by the Add button.</summary>
    /// <param name="mode">This is the current mode that the form is opened as (Add, Edit).</param>
    /// <param name="currentmoduleid">This is the index of the currently selected module in the module list.</param>
    /// <param name="parentid">This is the index of the currently selected Rating in the Ratings list.</param>
    /// <param name="mdiparent">The parent mdiForm of this form to parent the user input boxes.</param>
    /// <param name="currentmodule">This is the Module the form is attached to.</param>
    public RatingAddEditItemController(String mode, int currentmoduleid, int parentid, String name, Form mdiparent, easyModule currentmodule)
    {
      // The name argument is accepted but not stored. Only the parent id is kept.
      currentID = currentmoduleid;
      currentMode = GetMode(mode);
      parentID = parentid;
      mdiParent = mdiparent;
      currentModule = currentmodule;
    }
	}	
}
