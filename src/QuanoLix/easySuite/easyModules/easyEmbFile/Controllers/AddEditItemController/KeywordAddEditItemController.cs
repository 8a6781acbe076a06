/*
 * Sets up the keyword edit form without overriding any loading method, so all behaviour beyond
 * construction comes from the base controller. Its eight constructors differ in whether a DataRow,
 * a name and the owning module are supplied. Every one stores the ID argument in currentID, turns
 * the mode string into a mode value with GetMode, and keeps the MDI parent form. The four that
 * take a name also resolve it to currentKeywordID through GetKeywordID while the object is being
 * built, so that lookup runs before any other method of the controller can be called.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController
{
    /// <summary>
    /// Description of Keyword Add Edit Controller
    /// </summary>
    public class KeywordAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "KeywordAddEditItemController.cs";
		
		#region Constructors
		
			/// <summary>
			/// Row-based form without a name: currentKeywordID and currentModule are not assigned
			/// by this overload.
			/// </summary>
			public KeywordAddEditItemController(DataRow datarow, 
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
		   /// Row-based form with the owning module. The ID argument goes into currentID, as it
		   /// does in every overload of this class.
		   /// </summary>
		   public KeywordAddEditItemController(DataRow datarow, 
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
		   /// Takes no DataRow, so this class leaves currentDataRow unassigned; the same holds for
		   /// the next overload.
		   /// </summary>
		   public KeywordAddEditItemController(string mode, 
		                                        int currentmoduleid, 
		                                        Form mdiparent) : base()
		    {
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
		     }
		     
		   public KeywordAddEditItemController(string mode, 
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
		    /// The name becomes a keyword ID during construction. Whatever GetKeywordID returns for
		    /// the name is stored in currentKeywordID unchanged, with no check in this class.
		    /// </summary>
		    public KeywordAddEditItemController(DataRow datarow, 
		                                        string mode, 
		                                        int currentmoduleid, 
		                                        string name,
		                                        Form mdiparent) : base()
		    {
                currentDataRow = datarow;
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               currentKeywordID = GetKeywordID(name);
               mdiParent = mdiparent;
		     }
		     
		    /// <summary>
		    /// Adds the owning module to the row-and-name combination; the name lookup runs after
		    /// currentMode is set.
		    /// </summary>
		    public KeywordAddEditItemController(DataRow datarow, 
		                                        string mode, 
		                                        int currentmoduleid, 
		                                        string name,
		                                        Form mdiparent,
		                                        easyModule currentmodule) : base()
		    {
                currentDataRow = datarow;
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               currentKeywordID = GetKeywordID(name);
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }

		    /// <summary>
		    /// Combines the name lookup with no DataRow, so only the ID, mode, keyword ID and
		    /// parent form are set.
		    /// </summary>
		    public KeywordAddEditItemController(string mode, 
		                                        int currentmoduleid, 
		                                        string name,
		                                        Form mdiparent) : base()
		    {
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               currentKeywordID = GetKeywordID(name);
               mdiParent = mdiparent;
		     }
		     
		    /// <summary>
		    /// The widest row-less overload: name lookup plus owning module.
		    /// </summary>
		    public KeywordAddEditItemController(string mode, 
		                                        int currentmoduleid, 
		                                        string name,
		                                        Form mdiparent,
		                                        easyModule currentmodule) : base()
		    {
        	   currentID = currentmoduleid;
               currentMode = GetMode(mode);
               currentKeywordID = GetKeywordID(name);
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }
		     
		  #endregion

          #region NonOverriddenMethods
          #endregion                        

   }
}
