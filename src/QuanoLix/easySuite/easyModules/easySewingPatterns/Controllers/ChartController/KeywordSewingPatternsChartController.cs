using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ChartController
{
    /// <summary>
    /// Controller for the keyword sewing patterns chart. It adds no behaviour and only stores its
    /// context in the inherited fields.
    /// </summary>
    public class KeywordSewingPatternsChartController : IChartController
    {
        private const string MODULENAME = "KeywordSewingPatternsChartController.cs"; 
       
        public KeywordSewingPatternsChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }        
    }
}
