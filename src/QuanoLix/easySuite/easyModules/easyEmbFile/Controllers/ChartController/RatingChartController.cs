using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ChartController
{
	/// <summary>
	/// The ratings table's chart. It fills the shared fields; placement and preferences come from IChartController.
	/// </summary>
	public class RatingChartController : IChartController
	{
		private const string MODULENAME = "RatingChartController.cs";

		public RatingChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
			: base(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, charttypeid)
		{
		}
	}
}
