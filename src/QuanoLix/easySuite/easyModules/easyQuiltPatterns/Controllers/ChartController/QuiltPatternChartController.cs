/*
 * Chart controller with two constructors that fill the shared base fields. One of them also
 * records an id in currentID, while the other leaves currentID at 0.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController
{
    public class QuiltPatternChartController : IChartController
    {
        private const string MODULENAME = "QuiltPatternChartController.cs"; 
       
        /// <summary>
        /// Leaves currentID at 0.
        /// </summary>
        public QuiltPatternChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar,Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }

        /// <summary>
        /// Identical to the constructor above except that it first stores the given id in
        /// currentID.
        /// </summary>
        public QuiltPatternChartController(int id, int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            currentID = id;

            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }

    }
}
