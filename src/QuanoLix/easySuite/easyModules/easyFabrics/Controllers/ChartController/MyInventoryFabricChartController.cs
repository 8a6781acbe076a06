/*
 * Provides a chart controller that only fills inherited fields; SetPreferences then stores the
 * window placement and the opened chart only when currentModule and its modulePreference exist and
 * RememberOpenedChartsAndWindowPlacement is on.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;


namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController
{
    public class MyInventoryFabricChartController : IChartController
    {
        #region "Constant"
        private const string MODULENAME = "MyInventoryFabricChartController.cs";
        #endregion
        #region "Constructor"
        public MyInventoryFabricChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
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
