/*
 * Sets up the rating edit form and adds no loading logic of its own, so all behaviour beyond
 * construction comes from the base controller. Its fourteen constructors combine an optional
 * DataRow, parent ID, name and owning module. Every one turns the mode string into a mode value
 * with GetMode and stores the MDI parent. Twelve of them put the ID argument in currentID. The two
 * that carry full rating details store it in currentModuleID instead, and copy the rating name,
 * value, last-updated text, image file name and embedded image into their own fields as plain
 * strings, without parsing or checking them.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController
{
    /// <summary>
    /// Description of Rating Add Edit Controller
    /// </summary>
    public class RatingAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "RatingAddEditItemController.cs";
		
		#region Constructors
		
			/// <summary>
			/// Row-based form; currentModule and parentID are not assigned by this overload.
			/// </summary>
			public RatingAddEditItemController(DataRow datarow, 
		                                 string mode, 
		                                 int currentmoduleid, 
		                                 Form mdiparent) : base()
		    {
               currentDataRow = datarow;
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
		     }
		     
		   /// <summary>
		   /// Row-based form with the owning module, which is assigned last.
		   /// </summary>
		   public RatingAddEditItemController(DataRow datarow, 
		                                      string mode, 
		                                      int currentmoduleid, 
		                                      Form mdiparent,
		                                      easyModule currentmodule) : base()
		    {
               currentDataRow = datarow;
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }
		     
		   /// <summary>
		   /// Adds the parent ID, stored in parentID next to the DataRow.
		   /// </summary>
		   public RatingAddEditItemController(DataRow datarow, 
		                                      string mode, 
		                                      int currentmoduleid, 
		                                      int parentid,
		                                      Form mdiparent) : base()
		    {
               currentDataRow = datarow;
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               parentID = parentid;
               mdiParent = mdiparent;
		     }
		     
		   /// <summary>
		   /// The fullest row-based overload: DataRow, parent ID and owning module together.
		   /// </summary>
		   public RatingAddEditItemController(DataRow datarow, 
		                                      string mode, 
		                                      int currentmoduleid, 
		                                      int parentid,
		                                      Form mdiparent,
		                                      easyModule currentmodule) : base()
		    {
               currentDataRow = datarow;
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               parentID = parentid;
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }
		     
		   /// <summary>
		   /// The overloads from here on take no DataRow, so this class does not assign
		   /// currentDataRow for them.
		   /// </summary>
		   public RatingAddEditItemController(string mode, 
		                                      int currentmoduleid, 
		                                      Form mdiparent) : base()
		    {
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
		     }
		     
		   public RatingAddEditItemController(string mode, 
		                                      int currentmoduleid, 
		                                      Form mdiparent,
		                                      easyModule currentmodule) : base()
		    {
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }
		     
		    /// <summary>
		    /// Row-less with a parent ID: sets currentID, the mode, parentID and the parent form.
		    /// </summary>
		    public RatingAddEditItemController(string mode, 
		                                       int currentmoduleid, 
		                                       int parentid,
		                                       Form mdiparent) : base()
		    {
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               parentID = parentid;
               mdiParent = mdiparent;
		     }
		     
		    public RatingAddEditItemController(string mode, 
		                                       int currentmoduleid, 
		                                       int parentid,
		                                       Form mdiparent,
		                                       easyModule currentmodule) : base()
		    {
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               parentID = parentid;
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }

		    public RatingAddEditItemController(string mode, 
		                                       int currentmoduleid, 
		                                       string name,
		                                       Form mdiparent) : base()
		    {
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
		     }
		     
		    public RatingAddEditItemController(string mode, 
		                                       int currentmoduleid, 
		                                       string name,
		                                       Form mdiparent,
		                                       easyModule currentmodule) : base()
		    {
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }

		    /// <summary>
		    /// This overload puts the ID into currentModuleID, not currentID, so it does not assign
		    /// currentID. The value and last-updated arguments arrive as strings and are kept as
		    /// given, so a malformed value is not caught here. The embedded-image argument is also
		    /// just a string copied into currentEmbeddedImage.
		    /// </summary>
		    public RatingAddEditItemController(string mode, 
		                                       int currentmoduleid, 
		                                       string ratingName,
		                                       string ratingValue,
		                                       string lastUpdated,
		                                       string imageFileName,
		                                       string embeddedImage,
		                                       Form mdiparent) : base()
		    {
               currentModuleID = currentmoduleid;
               currentRatingName = ratingName;
               currentRatingValue = ratingValue;
               currentLastUpdated = lastUpdated;
               currentImageFileName = imageFileName;
               currentEmbeddedImage = embeddedImage;
               mdiParent = mdiparent;
               
        	   currentMode = GetMode(mode);
               mdiParent = mdiparent;
		     }
		     
		    /// <summary>
		    /// Same detail fields and ID handling as the previous overload, plus the owning module
		    /// as the last step.
		    /// </summary>
		    public RatingAddEditItemController(string mode, 
		                                       int currentmoduleid, 
		                                       string ratingName,
		                                       string ratingValue,
		                                       string lastUpdated,
		                                       string imageFileName,
		                                       string embeddedImage,
		                                       Form mdiparent,
		                                       easyModule currentmodule) : base()
		    {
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
		     
		    public RatingAddEditItemController(string mode, 
		                                       int currentmoduleid, 
		                                       int parentid,
		                                       string name,
		                                       Form mdiparent) : base()
		    {
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               parentID = parentid;
               mdiParent = mdiparent;
		     }
		     
		    /// <summary>
		    /// Row-less with a parent ID and the owning module; parentID is assigned before the
		    /// parent form and module.
		    /// </summary>
		    public RatingAddEditItemController(string mode, 
		                                       int currentmoduleid, 
		                                       int parentid,
		                                       string name,
		                                       Form mdiparent,
		                                       easyModule currentmodule) : base()
		    {
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               parentID = parentid;
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }
		     
		  #endregion
		  
		  #region OverridenMethods



		  #endregion
		  
          #region NonOverriddenMethods
          #endregion                        

   }
}
