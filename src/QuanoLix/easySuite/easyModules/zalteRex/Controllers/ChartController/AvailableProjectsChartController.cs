/*
 * Chart controller that only copies the values it is given into fields inherited from
 * IChartController and adds no behaviour of its own. Each constructor implicitly runs the empty
 * base constructor first, so the base field initializers still apply. Unlike the other chart
 * controllers, no constructor here sets currentModule. It stays null unless a caller assigns it,
 * and until then the base preference-saving methods do nothing.
 */
using System.Windows.Forms;
using System.Data;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.ChartController
{
    public class AvailableProjectsChartController : IChartController
    {
        #region Private Constants

        private const string MODULENAME = "AvailableProjectsChartController.cs";

        #endregion

        #region Public Constructors

        public AvailableProjectsChartController(int charttypeid)
        {
            currentChartTypeID = charttypeid;
        }

        public AvailableProjectsChartController(int paneltoolbarheight,
                                                DataTable currentdatatable,
                                                SuiteStatusBar suitestatusbar,
                                                Form mdiparent,
                                                int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            // Only this controller's constructors take a DataTable; the other two overloads leave
            // currentDataTable null.
            currentDataTable = currentdatatable;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentChartTypeID = charttypeid;
        }

        public AvailableProjectsChartController(SuiteStatusBar suitestatusbar,
                                                Form mdiparent,
                                                int charttypeid)
        {
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentChartTypeID = charttypeid;
        }

        #endregion
    }
}
