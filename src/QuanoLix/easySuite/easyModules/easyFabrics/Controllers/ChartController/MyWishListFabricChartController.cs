/*
 * Supplies a chart controller that contributes only a constructor; the inherited setData(int)
 * returns whatever setInfoData(int) returns, which is true unless a subclass overrides it.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;


namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController
{
    public class MyWishListFabricChartController : IChartController
    {
        #region "Constant"
        private const string MODULENAME = "MyWishListFabricChartController.cs";
        #endregion
        #region "Constructor"
        /// <summary>
        /// If width and height are both negative, SetOpenedChartWindowPreferences later stores no
        /// size.
        /// </summary>
        public MyWishListFabricChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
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
