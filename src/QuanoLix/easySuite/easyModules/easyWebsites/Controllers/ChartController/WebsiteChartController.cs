/*
 * Builds website chart controllers by storing the constructor arguments in members inherited from
 * IChartController; the class declares no methods of its own. The two constructors differ only in
 * whether currentID is assigned.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;


namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ChartController
{
    /// <summary>
    /// Website chart. It can be built for one record, given its id, or without one.
    /// </summary>
    public class WebsiteChartController : IChartController
    {
        #region "Constant"
        private const string MODULENAME = "WebsiteChartController.cs";
        #endregion
        #region "Constructor"
        public WebsiteChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            this.panelToolBarHeight = paneltoolbarheight; 
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent; 
            this.currentModule = currentmodule; 
            this.currentChartTypeID = charttypeid; 
        }
        /// <summary>
        /// For a chart tied to one record, currentID is set from id, followed by the same five
        /// values the other constructor stores; the constructor without id leaves currentID as the
        /// base class has it.
        /// </summary>
        public WebsiteChartController(int id, int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            this.currentID = id; 
            this.panelToolBarHeight = paneltoolbarheight; 
            this.suiteStatusBar = suitestatusbar; 
            this.mdiParent = mdiparent; 
            this.currentModule = currentmodule; 
            this.currentChartTypeID = charttypeid; 
        }
        #endregion
    }
}
