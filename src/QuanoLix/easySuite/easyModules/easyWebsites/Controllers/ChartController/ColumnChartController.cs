/*
 * Builds a column chart controller that overrides nothing in IChartController, so setData and
 * setInfoData keep returning true; its constructor just copies its arguments into the base fields.
 */
using System.Windows.Forms;
using QuanoLix.easySuite.Views.StatusBarView;

namespace QuanoLix.easySuite.easyModules.easyWebsites.Controllers.ChartController
{
    public class ColumnChartController : IChartController
    {
        #region "Constant"
        private const string MODULENAME = "ColumnChartController.cs";
        #endregion
        #region "Constructor"
        public ColumnChartController(int paneltoolbarheight,   SuiteStatusBar suitestatusbar, Form mdiparent, easyModule currentmodule, int charttypeid)
        {
            this.panelToolBarHeight = paneltoolbarheight; 
            this.suiteStatusBar = suitestatusbar; 
            // A null parent form makes MsgBox return DialogResult.None and GetLocation return
            // 50,50.
            this.mdiParent = mdiparent; 
            this.currentModule = currentmodule; 
            this.currentChartTypeID = charttypeid; }
        #endregion
    }
}
