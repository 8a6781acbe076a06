using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ChartController
{
    /// <summary>
    /// Controller for the wish list sewing pattern chart. It adds no behaviour and only stores its
    /// context in the inherited fields.
    /// </summary>
    public class MyWishListSewingPatternChartController : IChartController
    {
        private const string MODULENAME = "MyWishListSewingPatternChartController.cs"; 
       
        public MyWishListSewingPatternChartController(int paneltoolbarheight,SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }        
    }
}
