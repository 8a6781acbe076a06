using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ChartController
{
	/// <summary>
	/// The chart of the designs of a category or keyword. It fills the shared fields; placement and preferences come from IChartController.
	/// </summary>
	public class DesignsChartController : IChartController
	{
		private const string MODULENAME = "DesignsChartController.cs";

		public DesignsChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
			: base(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, charttypeid)
		{
		}
	}
}
