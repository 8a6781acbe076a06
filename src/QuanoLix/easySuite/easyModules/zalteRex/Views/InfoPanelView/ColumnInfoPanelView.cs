using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
	/// <summary>
	/// The panel of the Columns table chart. The columns belong to the charts' grids, so they
	/// are only edited (headings, widths, alignments) and deleted, not added here.
	/// </summary>
	public class ColumnInfoPanelView : SystemTableInfoPanelView
	{
		private const string MODULENAME = "ColumnInfoPanelView.cs";

		public ColumnInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel paneltoolbarpanel)
			: base(suitestatusbar, currentdatagrid, currentmodule, paneltoolbarpanel, "Columns")
		{
		}

		public override bool IsAddAllowed()
		{
			return false;
		}
	}
}
