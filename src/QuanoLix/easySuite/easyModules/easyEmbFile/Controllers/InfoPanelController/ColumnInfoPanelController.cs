using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController
{
	/// <summary>
	/// Info panel controller of the columns table: it deletes the selected column.
	/// </summary>
	public class ColumnInfoPanelController : IInfoPanelController
	{
		private const string MODULENAME = "ColumnInfoPanelController.cs";

		public ColumnInfoPanelController(SuiteStatusBar suitestatusbar)
		{
			this.suiteStatusBar = suitestatusbar;
		}

		/// <summary>
		/// Removes the current row's column from its table; false when no row is selected.
		/// </summary>
		public override bool Delete()
		{
			bool returnFlag = false;

			if (this.currentDataRow != null)
			{
				QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Columns columnsObject = new QuanoLix.easySuite.easyModules.easyEmbFile.SystemUserDAO.Columns();
				int columnID = Convert.ToInt32(this.currentDataRow[columnsObject.FIELD_COLUMNID].ToString());
				returnFlag = columnsObject.Remove(this.currentDataTable ?? this.currentDataRow.Table, columnID);
				columnsObject = null;
			}

			return returnFlag;
		}
	}
}
