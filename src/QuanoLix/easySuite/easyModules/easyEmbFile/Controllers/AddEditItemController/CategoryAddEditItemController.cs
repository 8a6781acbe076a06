/*
 * Fills the category dialog's parent combo box with every category except the one whose id is 0.
 * The categories table is loaded on the first call and kept in the inherited categoriesDataTable,
 * so GetCategoryID and GetCategoryName reuse it. Each name is formatted for display before it is
 * added.
 */
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.AddEditItemController
{
	/// <summary>
	/// Controller of the category dialog: it offers the other categories as parents.
	/// </summary>
	public class CategoryAddEditItemController : IAddEditItemController
	{
		private const string MODULENAME = "CategoryAddEditItemController.cs";

		/// <summary>
		/// Calls the parameterless base constructor, so currentModule stays null. GetMode turns
		/// only "add", in any letter case, into Add; null or any other text gives Edit.
		/// </summary>
		public CategoryAddEditItemController(DataRow datarow, string mode) : base()
		{
			currentDataRow = datarow;
			currentMode = GetMode(mode);
		}

		public CategoryAddEditItemController(DataRow datarow, string mode, easyModule currentmodule) : base(currentmodule)
		{
			currentDataRow = datarow;
			currentMode = GetMode(mode);
		}

		/// <summary>
		/// Fills the parent box with the names of the categories (id 0 left out), sorted.
		/// </summary>
		public override void LoadCategoryParentComboBox(ComboBox comboBoxParent)
		{
			// Cleared first because the loop below only appends, so a second call does not repeat
			// the names.
			ClearComboBox(comboBoxParent);

			Categories categories = new Categories();
			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();

			// The table is loaded only while the field is null. Later calls, and lookups in the
			// base class, use the same table.
			if (categoriesDataTable == null)
			{
				categoriesDataTable = categories.Load();
			}

			// Converting to Int32 makes the test numeric whatever the column's stored type. For
			// example, a row with id 0 fails "<> 0" and is left out.
			string rowFilter = "Convert(" + categories.FIELD_CATEGORYID + ", 'System.Int32') <> 0";
			DataView dataView = new DataView(categoriesDataTable, rowFilter, categories.FIELD_CATEGORYNAME, DataViewRowState.CurrentRows);
			if (comboBoxParent != null)
			{
				for (int i = 0; i < dataView.Count; i++)
				{
					comboBoxParent.Items.Add(commonFormatFunctions.FormatStringForDisplay(dataView[i].Row[categories.FIELD_CATEGORYNAME].ToString()));
				}
				// Sorting the box re-orders by the formatted text, which can differ from the
				// view's order by raw name.
				comboBoxParent.Sorted = true;
			}

			categories = null;
			commonFormatFunctions = null;
		}
	}
}
