/*
 * Adds rows to the Category Items chart through the category item dialog, always filing the new
 * item under the projects category.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
	/// <summary>
	/// The panel of the Category Items table chart: a new category item of the projects category
	/// is entered in the category item dialog.
	/// </summary>
	public class CategoryItemInfoPanelView : SystemTableInfoPanelView
	{
		private const string MODULENAME = "CategoryItemInfoPanelView.cs";

		public CategoryItemInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel paneltoolbarpanel)
			: base(suitestatusbar, currentdatagrid, currentmodule, paneltoolbarpanel, "Category Items")
		{
		}

		/// <summary>
		/// Returns false when there is no grid or grid controller, or when the dialog is not closed
		/// with OK; the dialog is disposed when the using block ends.
		/// </summary>
		public override bool AddRow()
		{
			bool added = false;
			if (currentDatagridView != null && currentDatagridView.datagridController != null)
			{
				int categoryID = GetProjectsCategoryID();
				using (CategoryItemAddEditItemView categoryItemAddEditItemView = new CategoryItemAddEditItemView("Add", categoryID, mdiParent, currentModule))
				{
					if (categoryItemAddEditItemView.ShowDialog(mdiParent) == DialogResult.OK)
					{
						int parentID = 0;
						// With no parent chosen, the parent id stays 0; otherwise it is looked up
						// by the chosen entry's text within the projects category.
						if (categoryItemAddEditItemView.comboBoxParent.SelectedItem != null)
						{
							parentID = infoPanelController.GetCategoryItemID(categoryID, categoryItemAddEditItemView.comboBoxParent.SelectedItem.ToString());
						}
						// The add is handed to addToGrid as a lambda, and added becomes true once
						// the dialog returns OK, not from the add's result.
						addToGrid(() => currentDatagridView.datagridController.Add(categoryID, categoryItemAddEditItemView.textBoxName.Text, categoryItemAddEditItemView.textBoxDescription.Text,
							parentID, categoryItemAddEditItemView.labelImageFileName.Text, categoryItemAddEditItemView.labelEmbeddedImage.Text));
						added = true;
					}
				}
			}
			return added;
		}
	}
}
