/*
 * Keeps the height of the panel's parent toolbar, given either as a number together with a data
 * table or read from the toolbar panel itself, and passes the status bar, parent form and module
 * to the base panel controller.
 */
using System.Data;
using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.PanelController
{
	/// <summary>
	/// Controller of the available-designs panel (the design tree at the left of the module).
	/// </summary>
	public class AvailableDesignsPanelController : IPanelController
	{
		private const string MODULENAME = "AvailableDesignsPanelController.cs";

		/// <summary>
		/// This overload never sets parentToolBarPanel, so only the height is known afterwards.
		/// </summary>
		public AvailableDesignsPanelController(int parentToolBarPanelheight, DataTable currentdatatable, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule)
			: base(suitestatusbar, mdiparent, currentmodule)
		{
			parentToolBarPanelHeight = parentToolBarPanelheight;
			currentDataTable = currentdatatable;
		}

		public AvailableDesignsPanelController(SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, Panel parenttoolbarpanel)
			: base(suitestatusbar, mdiparent, currentmodule)
		{
			parentToolBarPanel = parenttoolbarpanel;
			// A null panel leaves the height at its default of 0.
			if (parenttoolbarpanel != null)
			{
				parentToolBarPanelHeight = parenttoolbarpanel.Height;
			}
		}
	}
}
