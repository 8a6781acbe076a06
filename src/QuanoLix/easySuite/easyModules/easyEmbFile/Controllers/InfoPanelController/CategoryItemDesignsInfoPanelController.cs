using System;
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.CommonFunctions;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController
{
	/// <summary>
	/// Info panel controller for the designs of a category item: the pick list comes from the
	/// category items of the DESIGNS category and links are written to ModuleItemCategoryItems.
	/// </summary>
	public class CategoryItemDesignsInfoPanelController : IInfoPanelController
	{
		private const string MODULENAME = "CategoryItemDesignsInfoPanelController.cs";

		public CategoryItemDesignsInfoPanelController(SuiteStatusBar suitestatusbar)
		{
			this.suiteStatusBar = suitestatusbar;
		}

		/// <summary>
		/// Category item designs -> parentDataTable = CategoryItems, currentDataTable =
		/// ModuleItemCategoryItems. currentid is the category item to preselect.
		/// </summary>
		public CategoryItemDesignsInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule, int embroideryDesigncharttypeid, int currentid)
		{
			this.suiteStatusBar = suitestatusbar;
			this.currentModule = currentmodule;
			if (currentmodule != null)
			{
				this.currentModuleID = currentmodule.currentModuleID;
			}
			this.embroideryDesignChartTypeID = embroideryDesigncharttypeid;
			this.currentID = currentid;
		}

		/// <summary>
		/// Fills the combo box with the names of the DESIGNS category's items that are not
		/// deleted, sorted, and selects the current category item.
		/// </summary>
		public override void LoadComboBox(ComboBox combobox)
		{
			if (combobox == null)
			{
				return;
			}

			ClearComboBox(combobox);

			CommonFormatFunctions commonFormatFunctions = new CommonFormatFunctions();
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems categoryItemsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems();

			int designsCategoryID = GetCategoryID("DESIGNS");

			if (this.parentDataTable == null)
			{
				this.parentDataTable = categoryItemsObject.LoadByCategory(designsCategoryID);
			}

			string selectedString = "";
			if (this.parentDataTable != null)
			{
				string conditionString = "Convert(" + categoryItemsObject.FIELD_CATEGORYITEMISDELETED + ", 'System.Boolean') = false";
				foreach (DataRow row in this.parentDataTable.Select(conditionString))
				{
					string name = commonFormatFunctions.FormatStringForDisplay(row[categoryItemsObject.FIELD_CATEGORYITEMNAME].ToString());
					combobox.Items.Add(name);

					if (Convert.ToInt32(row[categoryItemsObject.FIELD_CATEGORYITEMID].ToString()) == this.currentID)
					{
						selectedString = name;
					}
				}
			}

			combobox.Sorted = true;

			if (combobox.Items.Count > 0)
			{
				combobox.SelectedItem = selectedString;
			}

			combobox.Visible = true;

			commonFormatFunctions = null;
			categoryItemsObject = null;
		}

		/// <summary>
		/// Writes the category items' changes, then the links Add and Delete made or took away;
		/// false when none are loaded.
		/// </summary>
		public override bool Save()
		{
			bool returnFlag = false;

			if (this.parentDataTable != null)
			{
				QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems categoryItemsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems();
				returnFlag = categoryItemsObject.Save(this.parentDataTable);
				categoryItemsObject = null;
			}
			if (returnFlag && this.currentDataTable != null)
			{
				returnFlag = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems().Save(this.currentDataTable);
			}

			return returnFlag;
		}

		/// <summary>
		/// Files the design under the category item.
		/// </summary>
		public override bool Add(int categoryItemID, int embroideryDesignID)
		{
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems mICIObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems();
			bool returnFlag = mICIObject.Add(this.currentDataTable, categoryItemID, this.currentModuleID, embroideryDesignID);
			mICIObject = null;
			return returnFlag;
		}

		/// <summary>
		/// Takes the design out of the category item.
		/// </summary>
		public override bool Delete(int categoryItemID, int embroideryDesignID)
		{
			QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems mICIObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.ModuleItemCategoryItems();
			bool returnFlag = mICIObject.Remove(this.currentDataTable, this.currentModuleID, embroideryDesignID, categoryItemID);
			mICIObject = null;
			return returnFlag;
		}
	}
}
