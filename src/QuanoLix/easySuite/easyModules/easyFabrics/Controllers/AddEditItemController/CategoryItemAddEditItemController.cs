using QuanoLix.easySuite.Controllers.CommonFunctions;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules;
using QuanoLix.easySuite.easyModules.easyFabrics.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.AddEditItemController
{
	/// <summary>
	/// Control the initial loading of controls, based on Add,Edit,Delete,View, and combo box values on the CategoryItemAddEdit forms.
	/// </summary>
	/// <version> 1.0.0 </version>
	public class CategoryItemAddEditItemController : IAddEditItemController
	{
		#region DECLARATIONS
		private const string MODULENAME = "CategoryItemAddEditItemController.cs";
		#endregion DECLARATIONS

		#region CONSTANTS
		#endregion CONSTANTS

		#region ENUMERATIONS
		#endregion ENUMBERATIONS

		#region CUSTOM_EVENT_HANDLERS	
		#endregion CUSTOM_EVENT_HANDLERS

		#region CONSTRUCTORS

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the CategoryItem being edited / selected</param>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemAddEditItemController(DataRow datarow, string mode, int currentcategoryid, Form mdiparent)
		{
			currentDataRow = datarow;
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the CategoryItem being edited / selected</param>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemAddEditItemController(DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
		{
			currentDataRow = datarow;
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the CategoryItem being edited / selected</param>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemAddEditItemController(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent)
		{
			currentDataRow = datarow;
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="datarow">DataRow - the row of the CategoryItem being edited / selected</param>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemAddEditItemController(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			currentDataRow = datarow;
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemAddEditItemController(string mode, int currentcategoryid, Form mdiparent)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemAddEditItemController(string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, Form mdiparent)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemAddEditItemController(string mode, int currentcategoryid, string name, Form mdiparent)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			currentCategoryItemID = this.GetCategoryItemID(name);
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemAddEditItemController(string mode, int currentcategoryid, string name, Form mdiparent, easyModule currentmodule)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			currentCategoryItemID = this.GetCategoryItemID(name);
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, Form mdiparent)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			currentCategoryItemID = this.GetCategoryItemID(name);
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, Form mdiparent, easyModule currentmodule)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			currentCategoryItemID = this.GetCategoryItemID(name);
			mdiParent = mdiparent;
			currentModule = currentmodule;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="description">the current Keyword description of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent)
		{
			currentID = currentcategoryid;
			currentMode = this.GetMode(mode);
			parentID = parentid;
			currentCategoryItemID = this.GetCategoryItemID(name);
			mdiParent = mdiparent;
		}

		/// <summary>
		/// create a new CategoryItemAddEditItemController
		/// </summary>
		/// <param name="mode">the mode for which the dialog is called. This could be ADD, EDIT, DELETE, or VIEW.</param>
		/// <param name="currentcategoryid">the current ID of the associated Category being edited / selected.</param>
		/// <param name="parentid">the parent ID of this element.</param>
		/// <param name="name">the current Keyword name of this element.</param>
		/// <param name="description">the current Keyword description of this element.</param>
		/// <param name="mdiparent">the current MDIParent of the form.</param>
		/// <param name="currentmodule">the current easySuite module in focus.</param>
		public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule)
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

		public override void LoadCategoryItemParentComboBox(ComboBox comboBoxParent)
		{
			this.ClearComboBox(comboBoxParent);
			
			CategoryItems categoryItems = new CategoryItems();
			string DV_Filter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + currentID + " and " + categoryItems.FIELD_CATEGORYITEMISDELETED + " = false";
			
			if (comboBoxParent != null)
			{
				comboBoxParent.Items.Add("-- None --");
			}
			
			this.LoadComboBox(comboBoxParent, DV_Filter);
			
			#region RELEASE_RESOURCES

			categoryItems = null;

			#endregion RELEASE_RESOURCES


		}				

		#endregion
	}
}
