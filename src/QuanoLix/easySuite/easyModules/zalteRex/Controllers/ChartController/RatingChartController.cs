/*
 * Rating chart controller whose only code is a constructor storing its five arguments in inherited
 * fields. Everything else comes from IChartController.
 */
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.ChartController
{
    public class RatingChartController : IChartController
    {
        #region Private Constants

        private const string MODULENAME = "RatingChartController.cs";

        #endregion

        #region Public Constructors

        public RatingChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        }

        #endregion
    }
}
