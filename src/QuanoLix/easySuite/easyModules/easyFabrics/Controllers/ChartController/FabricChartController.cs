/*
 * Defines a chart controller with two constructors that differ only in whether a record id is
 * stored; everything else, from window sizing to saving opened-chart preferences, comes from
 * IChartController.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;


namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController
{
    public class FabricChartController : IChartController
    {
        #region "Constant"
        private const string MODULENAME = "FabricChartController.cs";
        #endregion
        #region "Constructor"
        /// <summary>
        /// Leaves currentID at the int default of 0.
        /// </summary>
        public FabricChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            this.panelToolBarHeight = paneltoolbarheight; 
            this.suiteStatusBar = suitestatusbar;
            this.mdiParent = mdiparent; 
            this.currentModule = currentmodule; 
            this.currentChartTypeID = charttypeid; 
        }
        /// <summary>
        /// Same as the overload above, except that id is first stored in currentID.
        /// </summary>
        public FabricChartController(int id, int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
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
