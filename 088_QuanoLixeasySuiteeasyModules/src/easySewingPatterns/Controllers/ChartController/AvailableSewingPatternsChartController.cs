using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ChartController
{
    /// <summary>
    /// Controller for the available sewing patterns chart. Unlike the others it receives the data
    /// table up front and never sets currentModule, so the preference saving does nothing for it.
    /// </summary>
    public class AvailableSewingPatternsChartController : IChartController
    {
        private const string MODULENAME = "AvailableSewingPatternsChartController.cs";     

        public AvailableSewingPatternsChartController(int charttypeid)
        {
            currentChartTypeID = charttypeid;
        }

        public AvailableSewingPatternsChartController(int paneltoolbarheight, DataTable currentdatatable, SuiteStatusBar suitestatusbar, Form mdiparent, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            currentDataTable = currentdatatable;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentChartTypeID = charttypeid;
        }

        /// <summary>
        /// Without a toolbar height, that value stays 0 in GetHeight.
        /// </summary>
        public AvailableSewingPatternsChartController(SuiteStatusBar suitestatusbar, Form mdiparent, int charttypeid)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentChartTypeID = charttypeid;
        }       
      
    }
}
