using System.Windows.Forms;

using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyEmbFile.Controllers.ChartController
{
	/// <summary>
	/// The chart of one embroidery design. It fills the shared fields, and the design's id when the
	/// chart opens a stored design; placement and preferences come from IChartController.
	/// </summary>
	public class EmbroideryDesignChartController : IChartController
	{
		private const string MODULENAME = "EmbroideryDesignChartController.cs";

		/// <summary>
		/// The id of the design the chart shows; 0 for a new design.
		/// </summary>
		public int currentID;

		public EmbroideryDesignChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
			: base(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, charttypeid)
		{
		}

		public EmbroideryDesignChartController(int id, int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
			: base(paneltoolbarheight, suitestatusbar, mdiparent, currentmodule, charttypeid)
		{
			currentID = id;
		}
	}
}
