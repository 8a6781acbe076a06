/*
 * Chart controller whose constructor fills the base fields for the parent form, status bar,
 * toolbar height, module and chart type, leaving everything else at the base defaults.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController
{
    public class CategoryItemChartController : IChartController
    {
        private const string MODULENAME = "CategoryItemChartController.cs";     

        /// <summary>
        /// The implicit parameterless base constructor runs first, creating errorLogger and setting
        /// the margins, before these assignments.
        /// </summary>
        public CategoryItemChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }       
        
    }
}
