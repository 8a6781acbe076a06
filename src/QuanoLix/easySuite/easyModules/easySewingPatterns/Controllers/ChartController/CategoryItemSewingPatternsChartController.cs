using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ChartController
{
    /// <summary>
    /// Controller for the category item sewing patterns chart. It adds no behaviour and only stores
    /// its context in the inherited fields.
    /// </summary>
    public class CategoryItemSewingPatternsChartController : IChartController
    {
        private const string MODULENAME = "CategoryItemSewingPatternsChartController.cs";     

        public CategoryItemSewingPatternsChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }        
         
    }
}
