/*
 * Chart controller that only records the parent form, status bar, toolbar height, module and chart
 * type, inheriting all behaviour unchanged.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController
{
    public class CategoryItemQuiltPatternsChartController : IChartController
    {
        private const string MODULENAME = "CategoryItemQuiltPatternsChartController.cs";     

        /// <summary>
        /// Assigns the fields directly; the parameterless base constructor has already run, so
        /// widthMargin is 10 and heightMargin 2.
        /// </summary>
        public CategoryItemQuiltPatternsChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }        
         
    }
}
