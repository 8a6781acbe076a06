using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ChartController
{
	/// <summary>
	/// The keywords table's chart. It fills the shared fields; placement and preferences come from IChartController.
	/// </summary>
	public class KeywordChartController : IChartController
	{
		private const string MODULENAME = "KeywordChartController.cs";

		public KeywordChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
			: base(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, charttypeid)
		{
		}
	}
}
