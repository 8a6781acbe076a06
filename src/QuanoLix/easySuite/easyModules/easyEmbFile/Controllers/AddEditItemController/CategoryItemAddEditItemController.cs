/*
 * Fills the category item dialog's parent combo box with the live items of one category and
 * preselects the item's current parent. Constructors store the category in currentID, the mode
 * through GetMode and, where passed, the parent in parentID. LoadCategoryItemParentComboBox builds
 * a filter from currentID and hands it to the base LoadComboBox. LoadComboBox loads the category
 * items table once, adds the formatted names, sorts the box and selects the entry whose id equals
 * parentID.
 */
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController
{
	/// <summary>
	/// Controller of the category item dialog: currentID is the category the item belongs to, and
	/// the category's other items are offered as parents.
	/// </summary>
	public class CategoryItemAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "CategoryItemAddEditItemController.cs";

		/// <summary>
		/// Without a parentid argument parentID stays 0, so LoadComboBox preselects only an item
		/// with id 0. If there is none, it selects index 0 of the sorted box.
		/// </summary>
		public CategoryItemAddEditItemController(DataRow datarow, string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentDataRow = datarow;
			currentMode = GetMode(mode);
			currentID = currentcategoryid;
			mdiParent = mdiparent;
		}

		public CategoryItemAddEditItemController(DataRow datarow, string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentDataRow = datarow;
			currentMode = GetMode(mode);
			currentID = currentcategoryid;
			parentID = parentid;
			mdiParent = mdiparent;
		}

		public CategoryItemAddEditItemController(string mode, int currentcategoryid, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentMode = GetMode(mode);
			currentID = currentcategoryid;
			mdiParent = mdiparent;
		}

		public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentMode = GetMode(mode);
			currentID = currentcategoryid;
			parentID = parentid;
			mdiParent = mdiparent;
		}

		public CategoryItemAddEditItemController(string mode, int currentcategoryid, int parentid, string name, string description, Form mdiparent, easyModule currentmodule) : base(currentmodule)
		{
			currentMode = GetMode(mode);
			currentID = currentcategoryid;
			parentID = parentid;
			mdiParent = mdiparent;
		}

		/// <summary>
		/// Fills the parent box with "-- None --" and the names of the category's items that are
		/// not deleted, and selects the item's parent.
		/// </summary>
		public override void LoadCategoryItemParentComboBox(ComboBox comboBoxParent)
		{
			// LoadComboBox only appends, so the box is cleared here to keep repeated calls from
			// doubling the entries.
			ClearComboBox(comboBoxParent);

			CategoryItems categoryItems = new CategoryItems();
			// currentID is concatenated as a number. With currentID 5, the filter keeps rows whose
			// category id converts to 5 and whose deleted flag converts to false.
			string rowFilter = "Convert(" + categoryItems.FIELD_CATEGORYITEMCATEGORYID + ", 'System.Int32') = " + currentID
				+ " and Convert(" + categoryItems.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";

			if (comboBoxParent != null)
			{
				// This entry goes in before LoadComboBox sets Sorted. It is therefore sorted
				// together with the item names rather than held at the top, and it is what gets
				// selected when it lands at index 0 and no item matches parentID.
				comboBoxParent.Items.Add("-- None --");
			}
			LoadComboBox(comboBoxParent, rowFilter);

			categoryItems = null;
		}
	}
}
