/*
 * Supplies a chart controller whose behaviour all comes from IChartController; its one constructor
 * stores the parent form, status bar, toolbar height, module and chart type id in the base fields
 * that the inherited layout, message box and preference methods read.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;


namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController
{
    public class CategoryItemChartController : IChartController
    {
        #region "Constant"
        private const string MODULENAME = "CategoryItemChartController.cs";
        #endregion
        #region "Constructor"        
        /// <summary>
        /// Null references are not rejected here; the base methods test mdiParent, suiteStatusBar
        /// or currentModule before using them.
        /// </summary>
        public CategoryItemChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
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
