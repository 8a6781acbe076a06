/*
 * Chart controller that stores the parent form, status bar, toolbar height, module and chart type
 * and adds no behaviour of its own.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController
{
    public class ColumnChartController : IChartController
    {
        private const string MODULENAME = "ColumnChartController.cs";     

        /// <summary>
        /// Runs after the parameterless base constructor; currentID and currentDataTable keep their
        /// defaults.
        /// </summary>
        public ColumnChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }
    }
}
