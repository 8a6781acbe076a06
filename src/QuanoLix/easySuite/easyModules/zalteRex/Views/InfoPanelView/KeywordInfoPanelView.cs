/*
 * Gives the shared table-panel base the "Keywords" title and a keyword controller, and adds rows
 * through the keyword dialog. Only an OK result sends the typed name, with the module id, to the
 * grid controller's Add, wrapped in addToGrid.
 */
using System;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;
using QuanoLix.easySuite.easyModules.zalteRex.Controllers.InfoPanelController;
using QuanoLix.easySuite.easyModules.zalteRex.Views.AddEditItemView;
using QuanoLix.easySuite.easyModules.zalteRex.Views.DatagridView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Views.InfoPanelView
{
	/// <summary>
	/// The panel of the Keywords table chart: a new keyword is named in the keyword dialog and
	/// added to the module's keywords.
	/// </summary>
	public class KeywordInfoPanelView : SystemTableInfoPanelView
	{
		private const string MODULENAME = "KeywordInfoPanelView.cs";

		public KeywordInfoPanelView(SuiteStatusBar suitestatusbar, IDatagridView currentdatagrid, easyModule currentmodule, Panel paneltoolbarpanel)
			: base(suitestatusbar, currentdatagrid, currentmodule, paneltoolbarpanel, "Keywords")
		{
			infoPanelController = new KeywordInfoPanelController(suitestatusbar, currentmodule);
		}

		public override bool AddRow()
		{
			bool added = false;
			// With no grid or no grid controller the dialog never opens and false is returned.
			if (currentDatagridView != null && currentDatagridView.datagridController != null)
			{
				using (KeywordAddEditItemView keywordAddEditItemView = new KeywordAddEditItemView("Add", currentModuleID, mdiParent, currentModule))
				{
					if (keywordAddEditItemView.ShowDialog(mdiParent) == DialogResult.OK)
					{
						// The lambda reads the text box while the dialog is still undisposed
						// inside the using block. added turns true on OK; no result of Add is read
						// here.
						addToGrid(() => currentDatagridView.datagridController.Add(currentModuleID, keywordAddEditItemView.textBoxName.Text));
						added = true;
					}
				}
			}
			return added;
		}
	}
}
