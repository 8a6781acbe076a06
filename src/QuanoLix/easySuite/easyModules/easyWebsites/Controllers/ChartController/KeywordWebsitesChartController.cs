using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ChartController
{
    /// <summary>
    /// Keyword websites chart. It adds no behaviour of its own and keeps the base defaults for the
    /// virtual data methods.
    /// </summary>
    public class KeywordWebsitesChartController : IChartController
    {
        #region "Constant"
        private const string MODULENAME = "KeywordWebsitesChartController.cs";
        #endregion
        #region "Constructor"
        public KeywordWebsitesChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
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
