using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController
{
	/// <summary>
	/// Info panel controller of the category items table: it deletes the selected category item.
	/// </summary>
	public class CategoryItemInfoPanelController : IInfoPanelController
	{
		private const string MODULENAME = "CategoryItemInfoPanelController.cs";

		public CategoryItemInfoPanelController(SuiteStatusBar suitestatusbar)
		{
			this.suiteStatusBar = suitestatusbar;
		}

		public CategoryItemInfoPanelController(SuiteStatusBar suitestatusbar, int moduleid)
		{
			this.suiteStatusBar = suitestatusbar;
			this.currentModuleID = moduleid;
		}

		/// <summary>
		/// Removes the current row's category item from the current table; false when no row is
		/// selected.
		/// </summary>
		public override bool Delete()
		{
			bool returnFlag = false;

			if (this.currentDataRow != null)
			{
				QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems categoryItemsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems();
				int categoryItemID = Convert.ToInt32(this.currentDataRow[categoryItemsObject.FIELD_CATEGORYITEMID].ToString());
				returnFlag = categoryItemsObject.Remove(this.currentDataTable ?? this.currentDataRow.Table, categoryItemID);
				categoryItemsObject = null;
			}

			return returnFlag;
		}

		/// <summary>
		/// Writes the category items' changes; false when none are loaded.
		/// </summary>
		public override bool Save()
		{
			bool returnFlag = false;

			if (this.currentDataTable != null)
			{
				QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems categoryItemsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.CategoryItems();
				returnFlag = categoryItemsObject.Save(this.currentDataTable);
				categoryItemsObject = null;
			}

			return returnFlag;
		}
	}
}
