/*
 * Fills the design list of the dialog that files designs under a category item. Constructors store
 * the category item in currentID and the mode through GetMode. Where given, they also store
 * parentID and the MDI parent form. LoadDesignsListBox reads the designs table anew on every call
 * and records its name in the inherited TableName. It drops deleted designs through a DataView,
 * then passes the view to the base LoadListBox, which formats each name and sorts the box. The
 * list is not narrowed by currentID, so every design that is not deleted is offered.
 */
using System.Data;
using System.Windows.Forms;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController
{
	/// <summary>
	/// Controller of the dialog that files a design under a category item: currentID is the
	/// category item, and the designs that are not deleted are offered.
	/// </summary>
	public class CategoryItemEmbroideryDesignAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "CategoryItemEmbroideryDesignAddEditItemController.cs";

		#region Constructors
		/// <summary>
		/// Constructors that take no parentid leave parentID at 0. Those that take no DataRow leave
		/// currentDataRow null.
		/// </summary>
		public CategoryItemEmbroideryDesignAddEditItemController(DataRow datarow, string mode, int currentcategoryitemid, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentDataRow = datarow;
			currentID = currentcategoryitemid;
			currentMode = GetMode(mode);
			mdiParent = mdiparent;
		}

		public CategoryItemEmbroideryDesignAddEditItemController(DataRow datarow, string mode, int currentcategoryitemid, int parentid, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentDataRow = datarow;
			currentID = currentcategoryitemid;
			currentMode = GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
		}

		public CategoryItemEmbroideryDesignAddEditItemController(string mode, int currentcategoryitemid, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentID = currentcategoryitemid;
			currentMode = GetMode(mode);
			mdiParent = mdiparent;
		}

		public CategoryItemEmbroideryDesignAddEditItemController(string mode, int currentcategoryitemid, int parentid, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentID = currentcategoryitemid;
			currentMode = GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
		}

		public CategoryItemEmbroideryDesignAddEditItemController(string mode, int currentcategoryitemid, string name, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentID = currentcategoryitemid;
			currentMode = GetMode(mode);
			mdiParent = mdiparent;
		}

		public CategoryItemEmbroideryDesignAddEditItemController(string mode, int currentcategoryitemid, int parentid, string name, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentID = currentcategoryitemid;
			currentMode = GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
		}

		public CategoryItemEmbroideryDesignAddEditItemController(string mode, int currentcategoryitemid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentID = currentcategoryitemid;
			currentMode = GetMode(mode);
			parentID = parentid;
			mdiParent = mdiparent;
		}
		#endregion

		/// <summary>
		/// Fills the list box with the designs that are not deleted, sorted by name; the designs
		/// are loaded anew on every call.
		/// </summary>
		public override void LoadDesignsListBox(ListBox listBox)
		{
			// LoadListBox only appends, so clearing first keeps a reload from doubling the list.
			ClearListBox(listBox);

			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs designs = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Designs();
			// Unlike categories, the designs table is not held in a field, so each call loads it
			// again.
			DataTable designList = designs.Load();
			// When Load returns null, the box stays empty and TableName keeps its previous value.
			if (designList != null)
			{
				designList.TableName = designs.TABLE_NAME;
				// TableName is read through the inherited property to tell which table the
				// dialog's list shows.
				TableName = designs.TABLE_NAME;

				// Rows are kept when their deleted flag converts to false.
				string filter = "Convert(" + designs.FIELD_DESIGNISDELETED + ", 'System.Boolean') = false";
				// The view is ordered by raw name. LoadListBox then sets Sorted, so the final
				// order follows the formatted text.
				DataView dataView = new DataView(designList, filter, designs.FIELD_DESIGNNAME, DataViewRowState.CurrentRows);
				LoadListBox(listBox, dataView, filter, designs.FIELD_DESIGNNAME);
			}

			designs = null;
		}
	}
}
