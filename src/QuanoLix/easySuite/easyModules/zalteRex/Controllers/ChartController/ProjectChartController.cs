/*
 * Chart controller for a single project that adds only constructors to IChartController, storing
 * the given values in inherited fields. The second overload also records an id. Loading, sizing
 * and preference saving are inherited from the base class.
 */
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.ChartController
{
    public class ProjectChartController : IChartController
    {
        #region Private Constants

        private const string MODULENAME = "ProjectChartController.cs";

        #endregion

        #region Public Constructors

        public ProjectChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }

        #endregion

        /// <summary>
        /// Same as the first constructor, but also stores id in currentID; the first overload
        /// leaves currentID at 0.
        /// </summary>
        public ProjectChartController(int id, int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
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
