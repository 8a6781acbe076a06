using QuanoLix.easySuite.Controllers.CommonFunctions;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
	/// <summary>
	/// Control the initial loading of controls, based on Add,Edit,Delete,View, and combo box values on the CategoryItemFabricAddEdit forms.
	/// </summary>
	/// <version> 1.0.0 </version>
	public class CategoryItemFabricAddEditItemController : IAddEditItemController
	{
		#region DECLARATIONS
		private const string MODULENAME = "CategoryItemFabricAddEditItemController.cs";
		#endregion DECLARATIONS

		#region CONSTANTS
		#endregion CONSTANTS

		#region ENUMERATIONS
		#endregion ENUMBERATIONS

		#region CUSTOM_EVENT_HANDLERS	
		#endregion CUSTOM_EVENT_HANDLERS

		#region CONSTRUCTORS

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the CategoryItemFabric being edited / selected</param>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemFabricAddEditItemController(DataRow datarow, string mode, int currentcategoryid, Form mdiparent)
		{
			currentDataRow = datarow;
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the CategoryItemFabric being edited / selected</param>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemFabricAddEditItemController(DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
		{
			currentDataRow = datarow;
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the CategoryItemFabric being edited / selected</param>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemFabricAddEditItemController(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent)
		{
			currentDataRow = datarow;
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the CategoryItemFabric being edited / selected</param>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemFabricAddEditItemController(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			currentDataRow = datarow;
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemFabricAddEditItemController(string mode, int currentcategoryid, Form mdiparent)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemFabricAddEditItemController(string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemFabricAddEditItemController(string mode, int currentcategoryid, int parentid, Form mdiparent)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemFabricAddEditItemController(string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemFabricAddEditItemController(string mode, int currentcategoryid, string name, Form mdiparent)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			currentCategoryItemID = this.GetCategoryItemID(name);
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemFabricAddEditItemController(string mode, int currentcategoryid, string name, Form mdiparent, easyModule currentmodule)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			currentCategoryItemID = this.GetCategoryItemID(name);
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemFabricAddEditItemController(string mode, int currentcategoryid, int parentid, string name, Form mdiparent)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			currentCategoryItemID = this.GetCategoryItemID(name);
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemFabricAddEditItemController(string mode, int currentcategoryid, int parentid, string name, Form mdiparent, easyModule currentmodule)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			currentCategoryItemID = this.GetCategoryItemID(name);
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="description">the current Keyword description of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemFabricAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			currentCategoryItemID = this.GetCategoryItemID(name);
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemFabricAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="description">the current Keyword description of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemFabricAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			currentCategoryItemID = this.GetCategoryItemID(name);
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		#endregion CONSTRUCTORS

		#region METHODS

		public override void LoadFabricsListBox(ListBox listBox)
		{
			this.ClearListBox(listBox);

			Fabrics fabrics = new Fabrics();
			DataTable dt = fabrics.Load_Domestic();
			dt.TableName = fabrics.TABLE_NAME;
			TableName = fabrics.TABLE_NAME;
			string DV_Sort = fabrics.FIELD_FABRICNAME;
			string DV_Filter = fabrics.FIELD_FABRICISDELETED + " = false";
			DataView dv = new DataView(dt, DV_Filter, DV_Sort, DataViewRowState.CurrentRows);			

			this.LoadListBox(listBox, dv, DV_Filter, fabrics.FIELD_FABRICNAME);			

			#region RELEASE_RESOURCES

			fabrics = null;

			#endregion RELEASE_RESOURCES


		}				

		#endregion
	}
}
