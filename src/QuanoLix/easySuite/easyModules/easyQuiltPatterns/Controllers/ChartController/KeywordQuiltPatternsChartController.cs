/*
 * Chart controller that keeps the parent form, status bar, toolbar height, module and chart type
 * for the inherited base methods.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController
{
    public class KeywordQuiltPatternsChartController : IChartController
    {
        private const string MODULENAME = "KeywordQuiltPatternsChartController.cs"; 
       
        /// <summary>
        /// Fields not assigned here, such as currentDataTable and currentFilePath, stay null.
        /// </summary>
        public KeywordQuiltPatternsChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }        
    }
}
