using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
	/// <summary>
	/// The panel of the Ratings table chart: a new rating is added to the module's ratings with
	/// a name to be edited in the grid.
	/// </summary>
	public class RatingInfoPanelView : SystemTableInfoPanelView
	{
		private const string MODULENAME = "RatingInfoPanelView.cs";

		public RatingInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel paneltoolbarpanel)
			: base(suitestatusbar, currentdatagrid, currentmodule, paneltoolbarpanel, "Ratings")
		{
			infoPanelController = new RatingInfoPanelController(suitestatusbar, currentmodule);
		}

		public override bool AddRow()
		{
			bool added = false;
			if (currentDatagridView != null && currentDatagridView.datagridController != null)
			{
				int count = currentDatagridView.CurrentDataView != null ? currentDatagridView.CurrentDataView.Count : 0;
				// The controller finds the new row's id by its name, so a name already in the table (a new rating
				// saved without a rename, also one flagged deleted) is passed over.
				int number = count + 1;
				while (currentDatagridView.CurrentDataView != null && currentDatagridView.CurrentDataView.Table.Select(currentDatagridView.COLUMNNAME_NAME + " = 'New Rating " + number + "'").Length > 0)
				{
					number++;
				}
				addToGrid(() => currentDatagridView.datagridController.Add(currentModuleID, "New Rating " + number, Convert.ToString(count + 1), "", ""));
				added = true;
			}
			return added;
		}
	}
}
