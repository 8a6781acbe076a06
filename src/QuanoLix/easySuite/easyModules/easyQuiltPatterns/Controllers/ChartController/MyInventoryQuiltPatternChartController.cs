/*
 * Chart controller that stores the parent form, status bar, toolbar height, module and chart type
 * and inherits every method unchanged.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController
{
    public class MyInventoryQuiltPatternChartController : IChartController
    {
        private const string MODULENAME = "MyInventoryQuiltPatternChartController.cs"; 
       
        /// <summary>
        /// currentID and currentDataTable are not set here and keep their defaults of 0 and null.
        /// </summary>
        public MyInventoryQuiltPatternChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }        
    }
}
