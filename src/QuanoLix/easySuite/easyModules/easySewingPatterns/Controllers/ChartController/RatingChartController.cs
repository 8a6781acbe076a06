/*
 * Rating chart controller that keeps only its chart context; every chart operation it offers is
 * inherited from IChartController.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ChartController
{
    public class RatingChartController : IChartController
    {
        private const string MODULENAME = "RatingChartController.cs"; 
       
        /// <summary>
        /// No base constructor is named, so the parameterless one runs first and this body then
        /// fills the five context fields.
        /// </summary>
        public RatingChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar,Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }       
        
    }
}
