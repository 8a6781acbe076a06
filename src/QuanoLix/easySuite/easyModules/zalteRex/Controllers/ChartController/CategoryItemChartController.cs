/*
 * Chart controller for category items that adds only a constructor to IChartController, copying
 * its five arguments into the inherited fields. All loading, sizing and preference behaviour comes
 * from the base class.
 */
using System.Windows.Forms;

using QuanoLix.easySuite.Controllers.Logger;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.zalteRex.Controllers.ChartController
{
    public class CategoryItemChartController : IChartController
    {
        #region Private Constants

        private const string MODULENAME = "CategoryItemChartController.cs";

        #endregion

        #region Public Constructors

        /// <summary>
        /// Sets the fields directly rather than chaining to the matching base constructor; the
        /// result is the same, with the base field initializers already applied.
        /// </summary>
        public CategoryItemChartController(int paneltoolbarheight, 
                                    SuiteStatusBar suitestatusbar, 
                                    Form mdiparent, 
                                    easyModule currentmodule,
                                    int charttypeid)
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
