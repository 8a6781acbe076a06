/*
 * Chart controller that stores the parent form, status bar, toolbar height, module and chart type
 * and adds nothing beyond the base class.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController
{
    public class QuiltPatternsChartController : IChartController
    {
        private const string MODULENAME = "QuiltPatternsChartController.cs"; 
       
        /// <summary>
        /// The parameterless base constructor runs before these assignments.
        /// </summary>
        public QuiltPatternsChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }        
    }
}
