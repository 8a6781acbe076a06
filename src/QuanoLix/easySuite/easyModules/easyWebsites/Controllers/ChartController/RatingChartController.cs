/*
 * Creates the controller for a rating chart by copying its constructor arguments into fields that
 * IChartController declares. The class adds no methods, so those fields must be filled before the
 * base members use them.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;


namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ChartController
{
    /// <summary>
    /// Rating chart. It fills the shared fields, and data and placement handling come from
    /// IChartController.
    /// </summary>
    public class RatingChartController : IChartController
    {
        #region "Constant"
        private const string MODULENAME = "RatingChartController.cs";
        #endregion
        #region "Constructor"
        /// <summary>
        /// Each argument is stored unchanged in its matching field, with no checks or conversion.
        /// Unlike WebsiteChartController, this constructor takes no id and never sets currentID.
        /// </summary>
        public RatingChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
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
