/*
 * Holds chart setup for one chart type, with three constructors that each fill a different subset
 * of the shared IChartController fields. Every field a constructor leaves out keeps its base
 * default. With the chart-type-only constructor, mdiParent and currentModule stay null, so the
 * base layout, message and preference methods fall back to their no-parent or do-nothing paths.
 */
using System.Windows.Forms;
using System.Data;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyQuiltPatterns.Controllers.ChartController
{
    public class AvailableQuiltPatternsChartController : IChartController
    {
        private const string MODULENAME = "AvailableQuiltPatternsChartController.cs";     

        public AvailableQuiltPatternsChartController(int charttypeid)
        {
            currentChartTypeID = charttypeid;
        }

        /// <summary>
        /// This is the only constructor here that supplies a DataTable, but currentModule stays
        /// null, so SetPreferences saves nothing.
        /// </summary>
        public AvailableQuiltPatternsChartController(int paneltoolbarheight, DataTable currentdatatable, SuiteStatusBar suitestatusbar, Form mdiparent, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            currentDataTable = currentdatatable;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentChartTypeID = charttypeid;
        }

        /// <summary>
        /// Without a toolbar height, panelToolBarHeight stays 0, so GetHeight subtracts only the
        /// status bar height for the first height cap.
        /// </summary>
        public AvailableQuiltPatternsChartController(SuiteStatusBar suitestatusbar, Form mdiparent, int charttypeid)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentChartTypeID = charttypeid;
        }       
      
    }
}
