using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.InfoPanelController
{
	/// <summary>
	/// Info panel controller of the available-designs panel beside the design tree. The panel
	/// edits the tree through its own views, so the controller only holds the shared state and
	/// lookups of IInfoPanelController.
	/// </summary>
	public class AvailableDesignsInfoPanelController : IInfoPanelController
	{
		private const string MODULENAME = "AvailableDesignsInfoPanelController.cs";

		public AvailableDesignsInfoPanelController()
		{
		}

		public AvailableDesignsInfoPanelController(SuiteStatusBar suitestatusbar) : base(suitestatusbar)
		{
		}

		public AvailableDesignsInfoPanelController(SuiteStatusBar suitestatusbar, Form mdiparent) : base(suitestatusbar, mdiparent)
		{
		}

		public AvailableDesignsInfoPanelController(SuiteStatusBar suitestatusbar, easyModule currentmodule, Form mdiparent) : base(suitestatusbar, mdiparent)
		{
			currentModule = currentmodule;
			if (currentmodule != null)
			{
				currentModuleID = currentmodule.currentModuleID;
			}
		}
	}
}
