/*
 * Defines a chart controller made only of a constructor that copies its arguments into the
 * inherited IChartController fields; GetHeight later reads mdiParent, suiteStatusBar and
 * panelToolBarHeight to limit the height of a normal window.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;


namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController
{
    public class KeywordChartController : IChartController
    {
        #region "Constant"
        private const string MODULENAME = "KeywordChartController.cs";
        #endregion
        #region "Constructor"
        /// <summary>
        /// The chart type id stored here is later written with the opened-chart preferences.
        /// </summary>
        public KeywordChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            this.panelToolBarHeight = paneltoolbarheight;
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent;
            this.currentModule = currentmodule;
            this.currentChartTypeID = charttypeid;
        }
        #endregion
    }
}
