/*
 * Sets up the form that links keywords with designs and fills its design list. Its fourteen
 * constructors draw on an optional DataRow, parent ID, name, description and owning module. Every
 * one stores the ID argument in currentID, turns the mode string into a mode value with GetMode,
 * and keeps the MDI parent. The ones that take a name also look up currentKeywordID through
 * GetKeywordID. The only override, LoadDesignsListBox, reads the designs table afresh on each
 * call, tags it with the table name, and passes a name-sorted view of the undeleted designs to the
 * inherited list loader; unlike the category list in the design controller, nothing is kept
 * between calls.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController
{
    /// <summary>
    /// Description of Keyword Design Add Edit Controller
    /// </summary>
    public class KeywordDesignAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "KeywordDesignAddEditItemController.cs";
		
		#region Constructors
		
		   /// <summary>
		   /// This overload names its ID parameter currentcategoryid, but the value lands in
		   /// currentID, the same field that receives currentkeywordid in the other overloads.
		   /// </summary>
		   public KeywordDesignAddEditItemController(DataRow datarow, 
		                                    string mode, 
		                                    int currentcategoryid, 
		                                    Form mdiparent) : base()
		    {
               currentDataRow = datarow;
        	   currentID = currentcategoryid;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
		     }
		     
		   /// <summary>
		   /// Row-based form with the owning module; parentID is not assigned here.
		   /// </summary>
		   public KeywordDesignAddEditItemController(DataRow datarow, 
		                                    string mode, 
		                                    int currentkeywordid, 
		                                    Form mdiparent,
		                                    easyModule currentmodule) : base()
		    {
               currentDataRow = datarow;
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }
		     
		   /// <summary>
		   /// Adds the parent ID, stored in parentID next to the DataRow.
		   /// </summary>
		   public KeywordDesignAddEditItemController(DataRow datarow, 
		                                    string mode, 
		                                    int currentkeywordid, 
		                                    int parentid,
		                                    Form mdiparent) : base()
		    {
               currentDataRow = datarow;
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               parentID = parentid;
               mdiParent = mdiparent;
		     }
		     
		   /// <summary>
		   /// The fullest row-based overload: DataRow, parent ID and owning module together.
		   /// </summary>
		   public KeywordDesignAddEditItemController(DataRow datarow, 
		                                    string mode, 
		                                    int currentkeywordid, 
		                                    int parentid,
		                                    Form mdiparent,
		                                    easyModule currentmodule) : base()
		    {
               currentDataRow = datarow;
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               parentID = parentid;
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }
		     
		   /// <summary>
		   /// The overloads from here on take no DataRow, so this class does not assign
		   /// currentDataRow for them.
		   /// </summary>
		   public KeywordDesignAddEditItemController(string mode, 
		                                    int currentkeywordid, 
		                                    Form mdiparent) : base()
		    {
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
		     }
		     
		   public KeywordDesignAddEditItemController(string mode, 
		                                    int currentkeywordid, 
		                                    Form mdiparent,
		                                    easyModule currentmodule) : base()
		    {
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }
		     
		    /// <summary>
		    /// Row-less with a parent ID; currentKeywordID is not set because no name is passed.
		    /// </summary>
		    public KeywordDesignAddEditItemController(string mode, 
		                                    int currentkeywordid, 
		                                    int parentid,
		                                    Form mdiparent) : base()
		    {
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               parentID = parentid;
               mdiParent = mdiparent;
		     }
		     
		    public KeywordDesignAddEditItemController(string mode, 
		                                    int currentkeywordid, 
		                                    int parentid,
		                                    Form mdiparent,
		                                    easyModule currentmodule) : base()
		    {
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               parentID = parentid;
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }

		    /// <summary>
		    /// Overloads that take a name resolve it to currentKeywordID during construction; this
		    /// one sets no parent ID.
		    /// </summary>
		    public KeywordDesignAddEditItemController(string mode, 
		                                    int currentkeywordid, 
		                                    string name,
		                                    Form mdiparent) : base()
		    {
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               currentKeywordID = GetKeywordID(name);
               mdiParent = mdiparent;
		     }
		     
		    public KeywordDesignAddEditItemController(string mode, 
		                                    int currentkeywordid, 
		                                    string name,
		                                    Form mdiparent,
		                                    easyModule currentmodule) : base()
		    {
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               currentKeywordID = GetKeywordID(name);
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }

		    /// <summary>
		    /// Parent ID and name lookup together; parentID is assigned before GetKeywordID runs.
		    /// </summary>
		    public KeywordDesignAddEditItemController(string mode, 
		                                    int currentkeywordid, 
		                                    int parentid,
		                                    string name,
		                                    Form mdiparent) : base()
		    {
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               parentID = parentid;
               currentKeywordID = GetKeywordID(name);
               mdiParent = mdiparent;
		     }
		     
		    /// <summary>
		    /// Same assignments as the previous overload, plus the owning module as the last step.
		    /// </summary>
		    public KeywordDesignAddEditItemController(string mode, 
		                                    int currentkeywordid, 
		                                    int parentid,
		                                    string name,
		                                    Form mdiparent,
		                                    easyModule currentmodule) : base()
		    {
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               parentID = parentid;
               currentKeywordID = GetKeywordID(name);
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }
		     
		    public KeywordDesignAddEditItemController(string mode, 
		                                    int currentkeywordid, 
		                                    int parentid,
		                                    string name,
		                                    string description,
		                                    Form mdiparent) : base()
		    {
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               parentID = parentid;
               currentKeywordID = GetKeywordID(name);
               mdiParent = mdiparent;
		     }
		     
		    public KeywordDesignAddEditItemController(string mode, 
		                                    int currentkeywordid, 
		                                    int parentid,
		                                    string name,
		                                    string description,
		                                    Form mdiparent,
		                                    easyModule currentmodule) : base()
		    {
        	   currentID = currentkeywordid;
               currentMode = GetMode(mode);
               parentID = parentid;
               currentKeywordID = GetKeywordID(name);
               mdiParent = mdiparent;
               currentModule = currentmodule;
		     }

		  #endregion
		  
		  #region OverridenMethods

			/// <summary>
			/// Fills the given list box with the names of every design whose deleted flag is false.
			/// </summary>
			public override void LoadDesignsListBox(ListBox listBox)
            {
               // The box is cleared before the view is built, so reloading starts from an empty
               // control.
               ClearListBox(listBox);

               QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designs = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
               // A fresh table is read on every call, so each reload shows the designs as they are
               // stored at that moment.
               DataTable designList = designs.Load();
               // The table and the inherited TableName both take the DAO's table name, so
               // TableName names the designs table once this method has run.
               designList.TableName = designs.TABLE_NAME;
               TableName = designs.TABLE_NAME;
				
				string sort = designs.FIELD_DESIGNNAME;
				
				// Unlike the category filter in the design controller, no Convert is applied here,
				// so the comparison uses the column's own type. The filter reads <deleted column>
				// = false.
				string filter = designs.FIELD_DESIGNISDELETED + " = false";
				// CurrentRows also drops rows marked deleted in the DataTable itself, in addition
				// to the flag filter; design names are sorted in ascending order.
				DataView dataView = new DataView(designList, filter, sort, DataViewRowState.CurrentRows);
               // The view, the same filter string and the design-name column used as display text
               // go to the inherited loader.
               LoadListBox(listBox, dataView, filter, designs.FIELD_DESIGNNAME);
               
               // clean up 
               designs = null;
            }

		#endregion
		
		#region NonOverriddenMethods
		
        #endregion                            
	}
}
