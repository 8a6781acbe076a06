using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ChartController
{
    /// <summary>
    /// Controller for a single sewing pattern chart. One constructor can also record which pattern
    /// is shown, and the other leaves currentID at 0.
    /// </summary>
    public class SewingPatternChartController : IChartController
    {
        private const string MODULENAME = "SewingPatternChartController.cs"; 
       
        public SewingPatternChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar,Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }

        /// <summary>
        /// Stores the record id in currentID so the chart opens on that one sewing pattern; the
        /// remaining arguments match the shorter constructor.
        /// </summary>
        public SewingPatternChartController(int id, int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            currentID = id;

            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }

    }
}
