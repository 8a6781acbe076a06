/*
 * Manufacturer chart controller with no behaviour of its own; it records the chart context and
 * inherits everything else from IChartController.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easySewingPatterns.Controllers.ChartController
{
    public class ManufacturerChartController : IChartController
    {
        private const string MODULENAME = "ManufacturerChartController.cs"; 
       
        /// <summary>
        /// Sets the same inherited fields as the base five-argument constructor, after the
        /// parameterless base constructor has created errorLogger.
        /// </summary>
        public ManufacturerChartController(int paneltoolbarheight, SuiteStatusBar suitestatusbar,Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            panelToolBarHeight = paneltoolbarheight;
            suiteStatusBar = suitestatusbar;
            mdiParent = mdiparent;
            currentModule = currentmodule;
            currentChartTypeID = charttypeid;
        } 
       
    }
}
