/*
 * Provides a chart controller that overrides none of the virtual methods of IChartController, so
 * setData, setInfoData and SaveChartAs keep the base behaviour of returning true; it only fills
 * the shared base fields through its constructor.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyFabrics.Controllers.ChartController
{
    public class CategoryItemFabricsChartController : IChartController
    {
        #region "Constant"
        private const string MODULENAME = "CategoryItemFabricsChartController.cs";
        #endregion
        #region "Constructor"
        /// <summary>
        /// Leaves currentID at 0, and currentDataTable and currentFilePath at null.
        /// </summary>
        public CategoryItemFabricsChartController(int paneltoolbarheight,  SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            this.panelToolBarHeight = paneltoolbarheight; 
            this.suiteStatusBar = suitestatusbar; 
            this.mdiParent = mdiparent; 
            this.currentModule = currentmodule; 
            this.currentChartTypeID = charttypeid; 
        }
        #endregion
    }
}
